/// <summary>
/// Contract for submitting a long score and showing the leaderboard.
/// </summary>
public interface ILeaderboard
{
    void SubmitScore(long score);
    void ShowLeaderboard();
}
