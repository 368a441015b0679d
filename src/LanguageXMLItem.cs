/// <summary>
/// One text id of GameTextXML with its text in each supported language.
/// </summary>
public class LanguageXMLItem
{
    public string StringID;
    public string AR;
    public string DE;
    public string EN;
    public string ES;
    public string FR;
    public string IT;
    public string RU;
    public string ZH;
}
