/// <summary>
/// ReadXML loads the text table; GetText then returns an id's text in the current language.
/// </summary>
public interface IMultilanguage
{
    void WaitAndInitialize();
    void ReadXML(string xmlName);
    void SetCurrentLanguage(SuportedLanguages currentLang);
    string GetText(string stringId);
}
