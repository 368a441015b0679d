/// <summary>
/// Handler type for ICar's onCooldownChanged event, carrying the new cooldown value.
/// </summary>
public delegate void CooldownChanged(float cooldown);
