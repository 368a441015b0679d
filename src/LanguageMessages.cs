/// <summary>
/// How setting the language ended.
/// </summary>
public enum LanguageMessages
{
    SUCCESS,
    ERROR
}
