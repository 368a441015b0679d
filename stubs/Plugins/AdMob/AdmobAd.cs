// Stand-in for the AdMob agent's ad service object (AdmobAd): banner and interstitial requests
// that never fill, as with no ad inventory.
using UnityEngine;

/// <summary>
/// The AdMob service. Every request is answered at once with "no fill" through AdmobAdAgent, so no
/// banner or interstitial ever shows and a caller waiting on an interstitial gets its failure
/// event and goes on.
/// </summary>
public class AdmobAd
{
    public enum BannerAdType
    {
        SmartBanner
    }

    public enum AdLayout
    {
        Bottom_Center
    }

    private const string NoFill = "No fill: there is no ad to show.";

    private static AdmobAd instance;

    private AdmobAd()
    {
    }

    public static AdmobAd Instance()
    {
        if (instance == null)
        {
            instance = new AdmobAd();
        }
        return instance;
    }

    /// <summary>
    /// Requests a banner at layout with no offset. hideWhenLoaded: keep it hidden once it fills.
    /// </summary>
    public void LoadBannerAd(BannerAdType type, AdLayout layout, bool hideWhenLoaded)
    {
        LoadBannerAd(type, layout, Vector2.zero, hideWhenLoaded);
    }

    /// <summary>
    /// Requests a banner at layout moved by offset (pixels). hideWhenLoaded: keep it hidden once
    /// it fills. The request does not fill: OnFailedToReceiveAd follows.
    /// </summary>
    public void LoadBannerAd(BannerAdType type, AdLayout layout, Vector2 offset, bool hideWhenLoaded)
    {
        Debug.Log("AdmobAd: banner " + type + " at " + layout + " offset " + offset
                  + (hideWhenLoaded ? " (hidden)" : string.Empty) + " requested. " + NoFill);
        AdmobAdAgent.TriggerFailedToReceiveAdEvent(NoFill);
    }

    /// <summary>
    /// Takes the banner off the screen. No banner ever fills, so there is none to hide.
    /// </summary>
    public void HideBannerAd()
    {
        Debug.Log("AdmobAd: hide banner; no banner is on screen.");
    }

    /// <summary>
    /// Requests an interstitial. showWhenLoaded: show it as soon as it fills. The request does not
    /// fill: OnFailedToReceiveAdInterstitial follows.
    /// </summary>
    public void LoadInterstitialAd(bool showWhenLoaded)
    {
        Debug.Log("AdmobAd: interstitial requested" + (showWhenLoaded ? " to show when loaded" : string.Empty)
                  + ". " + NoFill);
        AdmobAdAgent.TriggerFailedToReceiveAdInterstitialEvent(NoFill);
    }

    /// <summary>
    /// Whether a loaded interstitial waits to be shown. No request ever fills, so none does.
    /// </summary>
    public bool IsInterstitialAdReady()
    {
        return false;
    }

    /// <summary>
    /// Shows the loaded interstitial. None is ever loaded, so this reports
    /// OnFailedToReceiveAdInterstitial.
    /// </summary>
    public void ShowInterstitialAd()
    {
        AdmobAdAgent.TriggerFailedToReceiveAdInterstitialEvent("No interstitial ad has been loaded.");
    }
}
