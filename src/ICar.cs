/*
 * Contract for a car that moves from user input and takes damage. It exposes events for death,
 * reaching the finish and two separate cooldown changes, each with a matching public trigger
 * method.
 */
using UnityEngine;

public interface ICar
{
    event CarIsDead onCarIsDead;
    event FinishReached onFinishReached;
    event CooldownChanged onCooldownChanged;
    event SecondCooldownChanged onSecondCooldownChanged;

    void Move(UserInput input);
    void TriggerCarIsDeadEvent();
    void TriggerFinishReachedEvent();
    void TriggerCooldownChangedEvent(float cooldown);
    void TriggerSecondCooldownChangedEvent(float secondCooldown);

    void ApplyDamage(float damage);
}
