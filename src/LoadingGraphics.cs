/// <summary>
/// Names of the loading panels, loaded as "Loading/" + name.
/// </summary>
public enum LoadingGraphics
{
    LoadingPrefab
}
