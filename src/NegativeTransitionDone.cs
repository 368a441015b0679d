/// <summary>
/// Handler for ILoadingAnimation.onNegativeTransitionDone, raised when the loading panel has left
/// the screen.
/// </summary>
public delegate void NegativeTransitionDone();
