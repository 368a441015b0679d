/// <summary>
/// Handler for ICar.onSecondCooldownChanged. It receives the new cooldown of the second weapon.
/// </summary>
public delegate void SecondCooldownChanged(float secondCooldown);
