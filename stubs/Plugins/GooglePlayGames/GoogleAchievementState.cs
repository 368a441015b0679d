// Stand-in for the Google Play Games agent's achievement state (GoogleAchievementState).
/// <summary>
/// State of an achievement for the player. The stand-in only reports unlocked ones.
/// </summary>
public enum GoogleAchievementState
{
    Unlocked
}
