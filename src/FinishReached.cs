/// <summary>
/// Parameterless handler type for ICar's onFinishReached event, raised through
/// TriggerFinishReachedEvent.
/// </summary>
public delegate void FinishReached();
