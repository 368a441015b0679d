/// <summary>
/// Ad unit ids the screens pass to the ads manager.
/// </summary>
public static class AdsSettings
{
    /// <summary>
    /// The full-screen ad shown by the Preloader scene (AdMob's published sample interstitial id).
    /// </summary>
    public const string bannerPreloader = "ca-app-pub-3940256099942544/1033173712";
}
