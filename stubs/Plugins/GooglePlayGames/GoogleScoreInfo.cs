// Stand-in for the Google Play Games agent's leaderboard entry (GoogleScoreInfo).
/// <summary>
/// One player's entry on a leaderboard.
/// </summary>
public class GoogleScoreInfo
{
    public string playerId;
    public string displayName;
    public string displayRank;
    public string displayScore;
    public long rank;
    public long rawScore;
    public string scoreHolderIconImageUri;
    public string scoreHolderHiResImageUri;
    public long timestampMillis;
}
