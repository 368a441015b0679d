/*
 * After ShowLogo, shows a Close Logo button in the bottom-left corner. Pressing it hides the
 * button and raises onLogoAnimationComplete, and DestroyLogo removes this component.
 */
using UnityEngine;

public class LogoManager : MonoBehaviour, ILogo
{
    bool showLogo;

    public event LogoAnimationComplete onLogoAnimationComplete;

    public void TriggerLogoAnimationCompleteEvent()
    {
        if (onLogoAnimationComplete != null)
            onLogoAnimationComplete.Invoke();
    }

    public void ShowLogo()
    {
        DebugMessages.Write("Logo shown");
        showLogo = true;
    }

    void OnGUI()
    {
        // Integer division sizes the button. On a 1920x1080 screen it is 480 by 108 pixels, with
        // its top at y 972.
        if (showLogo && GUI.Button(new Rect(0f, Screen.height - Screen.height / 10, Screen.width / 4, Screen.height / 10), "Close Logo"))
        {
            showLogo = false;
            TriggerLogoAnimationCompleteEvent();
        }
    }

    public void DestroyLogo()
    {
        Destroy(this);
    }
}
