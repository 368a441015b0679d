/// <summary>
/// Handler for ILoader.onMiddleTransitionReached, raised while the loading panel covers the screen
/// and the transition waits to be continued.
/// </summary>
public delegate void MiddleTransitionReached();
