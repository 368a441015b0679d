/// <summary>
/// Contract for showing and destroying a logo, with an event raised when its animation completes.
/// </summary>
public interface ILogo
{
    event LogoAnimationComplete onLogoAnimationComplete;
    void TriggerLogoAnimationCompleteEvent();

    void ShowLogo();
    void DestroyLogo();
}
