using UnityEngine;

/// <summary>
/// Maps the device's system language onto SuportedLanguages.
/// </summary>
public static class LanguageDetection
{
    /// <summary>
    /// A language the game has no texts for gives EN.
    /// </summary>
    public static SuportedLanguages GetDeviceLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Arabic:
                return SuportedLanguages.AR;
            case SystemLanguage.German:
                return SuportedLanguages.DE;
            case SystemLanguage.Spanish:
                return SuportedLanguages.ES;
            case SystemLanguage.French:
                return SuportedLanguages.FR;
            case SystemLanguage.Italian:
                return SuportedLanguages.IT;
            case SystemLanguage.Russian:
                return SuportedLanguages.RU;
            case SystemLanguage.Chinese:
                return SuportedLanguages.ZH;
            default:
                return SuportedLanguages.EN;
        }
    }
}
