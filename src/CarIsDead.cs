/// <summary>
/// Parameterless handler type for ICar's onCarIsDead event, raised through TriggerCarIsDeadEvent.
/// </summary>
public delegate void CarIsDead();
