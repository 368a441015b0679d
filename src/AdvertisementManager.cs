using UnityEngine;

/// <summary>
/// IAds through the AdMob agent. Lives on the "AdvertisementManager" prefab that GameManager
/// instantiates; the static interstitial calls serve the in-game popups, whose AdFinished answer
/// comes from AdmobAdListener.
/// </summary>
public class AdvertisementManager : MonoBehaviour, IAds
{
    bool waitingForFullScreenAd;

    public event FullScreenAdClosed onFullScreenAdClosed;

    public void TriggerFullScreenAdClosedEvent()
    {
        if (onFullScreenAdClosed != null)
            onFullScreenAdClosed.Invoke();
    }

    /// <summary>
    /// Requests an interstitial ahead of time so that ShowInterstitialAdd can show it at once.
    /// </summary>
    public static void LoadInterstitialAdd()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
    }

    /// <summary>
    /// Shows the loaded interstitial, or requests one to show as soon as it arrives. A request
    /// that fails is reported by AdmobAdListener like a closed ad.
    /// </summary>
    public static void ShowInterstitialAdd()
    {
        if (AdmobAd.Instance().IsInterstitialAdReady())
            AdmobAd.Instance().ShowInterstitialAd();
        else
            AdmobAd.Instance().LoadInterstitialAd(true);
    }

    /// <summary>
    /// Shows an interstitial and raises onFullScreenAdClosed once it is dismissed, or when none
    /// has appeared within time seconds (a request that does not fill ends this way).
    /// </summary>
    public void ShowFullScreenAd(string id, float time)
    {
        DebugMessages.Write("Full screen ad requested: " + id);
        waitingForFullScreenAd = true;
        AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
        Invoke("CloseFullScreenAd", time);
        ShowInterstitialAdd();
    }

    public void CloseFullScreenAd()
    {
        if (!waitingForFullScreenAd)
            return;
        waitingForFullScreenAd = false;
        CancelInvoke("CloseFullScreenAd");
        UnsubscribeFromAgent();
        TriggerFullScreenAdClosedEvent();
    }

    public void ShowBannerAd(string ID, AdmobAd.BannerAdType bannerType, AdmobAd.AdLayout position, int offsetX, int offsetY)
    {
        DebugMessages.Write("Banner ad requested: " + ID);
        AdmobAd.Instance().LoadBannerAd(bannerType, position, new Vector2(offsetX, offsetY), false);
    }

    public void CloseBannerAd()
    {
        AdmobAd.Instance().HideBannerAd();
    }

    void OnPresentScreenInterstitial()
    {
        // The ad is on screen, so the wait ends with its dismissal rather than the time limit.
        CancelInvoke("CloseFullScreenAd");
    }

    void OnFailedToReceiveAdInterstitial(string error)
    {
        DebugMessages.Write("Full screen ad failed: " + error);
    }

    void OnDismissScreenInterstitial()
    {
        CloseFullScreenAd();
    }

    void UnsubscribeFromAgent()
    {
        AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
    }

    void OnDestroy()
    {
        UnsubscribeFromAgent();
    }
}
