// Stand-in for the Google Play Games agent's achievement entry (GoogleAchievementInfo).
/// <summary>
/// One achievement as the service reports it for the signed-in player. type: 0 for a standard
/// achievement, 1 for an incremental one; the step fields only matter for incremental ones.
/// </summary>
public class GoogleAchievementInfo
{
    public string achievementId;
    public string name;
    public string description;
    public int type;
    public GoogleAchievementState state;
    public string formattedTotalSteps;
    public string formattedCurrentSteps;
    public int totalSteps;
    public int currentSteps;
    public string playerId;
    public string unlockedImageUri;
    public string revealedImageUri;
    public long lastUpdatedTimestamp;
}
