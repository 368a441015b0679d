/// <summary>
/// Parameterless handler type for IAds' onFullScreenAdClosed event.
/// </summary>
public delegate void FullScreenAdClosed();
