/// <summary>
/// UNDIFINED (0) means no language has been chosen yet. TextManager.languageSizeAdjustment is
/// indexed by these values, so there may be at most 14 of them.
/// </summary>
public enum SuportedLanguages
{
    UNDIFINED,
    AR,
    DE,
    EN,
    ES,
    FR,
    IT,
    RU,
    ZH
}
