// Stand-in for GameAnalytics' submission categories (GA_Submit.CategoryType).
/// <summary>
/// The GameAnalytics submission side; here only the categories that queued events are filed under.
/// </summary>
public static class GA_Submit
{
    /// <summary>
    /// Kind of a queued event: a user profile, a design event, a business (purchase) event.
    /// </summary>
    public enum CategoryType
    {
        GA_User,
        GA_Event,
        GA_Purchase
    }
}
