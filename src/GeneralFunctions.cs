using UnityEngine;

/// <summary>
/// Small helpers shared by the screens: the loading indicator, platform check, rich-text colour
/// and opening links.
/// </summary>
public static class GeneralFunctions
{
    /// <summary>
    /// Shows the device's spinning indicator while a scene loads.
    /// </summary>
    public static void StartLoadingIndicator()
    {
        Handheld.StartActivityIndicator();
    }

    public static void StopLoadingIndicator()
    {
        Handheld.StopActivityIndicator();
    }

    public static bool IsMobile()
    {
        return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
    }

    /// <summary>
    /// Wraps text in a rich-text colour tag, e.g. ("500", "red") gives "&lt;color=red&gt;500&lt;/color&gt;".
    /// </summary>
    public static string ColoredText(string text, string colorName)
    {
        return "<color=" + colorName + ">" + text + "</color>";
    }

    public static string ColoredText(int value, string colorName)
    {
        return ColoredText(value.ToString(), colorName);
    }

    public static void GoToURL(string url)
    {
        Application.OpenURL(url);
    }
}
