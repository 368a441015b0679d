/// <summary>
/// Handler for ILogo.onLogoAnimationComplete, raised through TriggerLogoAnimationCompleteEvent
/// with no arguments.
/// </summary>
public delegate void LogoAnimationComplete();
