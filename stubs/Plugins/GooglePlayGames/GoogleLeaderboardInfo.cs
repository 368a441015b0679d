// Stand-in for the Google Play Games agent's leaderboard description (GoogleLeaderboardInfo).
/// <summary>
/// A leaderboard's metadata; scoreOrder is the service's numeric sort order for the board.
/// </summary>
public class GoogleLeaderboardInfo
{
    public string leaderboardId;
    public string displayName;
    public string iconImageUri;
    public int scoreOrder;
}
