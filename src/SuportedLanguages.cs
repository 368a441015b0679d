/// <summary>
/// UNDIFINED (0) means no language has been chosen yet. TextManager.languageSizeAdjustment is
/// indexed by these values, so there may be at most 14 of them. EN comes first and AR last:
/// SettingsPopup steps by +1, wraps to EN past the last and skips AR for EN on old Android, so
/// every language stays reachable.
/// </summary>
public enum SuportedLanguages
{
    UNDIFINED,
    EN,
    DE,
    ES,
    FR,
    IT,
    RU,
    ZH,
    AR
}
