/// <summary>
/// Scenes loaded by their name. Game stands for the current level's scene, "World_w_LVL_l".
/// </summary>
public enum SceneNames
{
    TitleScreen,
    Story,
    LevelSelect,
    Garage,
    Shop,
    Game,
    Preloader
}
