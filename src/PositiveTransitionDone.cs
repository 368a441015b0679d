/// <summary>
/// Handler for ILoadingAnimation.onPositiveTransitionDone, raised when the loading panel covers
/// the screen.
/// </summary>
public delegate void PositiveTransitionDone();
