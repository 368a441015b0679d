/// <summary>
/// Contract for submitting a named achievement and for running an achievement check.
/// </summary>
public interface IAchievements
{
    void SumbitAchievement(AchievementName name);
    void CheckAchievement();
}
