/// <summary>
/// Contract for level flow: start, pause, level complete, game complete and game over.
/// </summary>
public interface ILevelController
{
    void StartGame();
    void PauseGame();
    void LevelComplete();
    void GameComplete();
    void GameOver();
}
