/// <summary>
/// The side the loading panel enters from. Default takes GameManager.defaultDirection.
/// </summary>
public enum LoadingDirection
{
    Default,
    TopToBottom,
    BottomToTop,
    LeftToRight,
    RightToLeft
}
