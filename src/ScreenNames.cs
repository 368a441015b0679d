/// <summary>
/// Screens loaded as "Screens/" + name and reported by ILoader.onInterfaceWasLoaded.
/// </summary>
public enum ScreenNames
{
    TitleScreen
}
