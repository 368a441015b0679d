// Stand-in for the AdMob agent's event hub (AdmobAdAgent): the static ad events and the
// registration of the listener object.
using System;
using UnityEngine;

/// <summary>
/// Static events of the AdMob service: banner events, their interstitial counterparts, and banner
/// visibility. Ad requests never fill here, so AdmobAd only ever raises the two failure events.
/// </summary>
public static class AdmobAdAgent
{
    #region Events
    public static event Action<string> OnFailedToReceiveAd;
    public static event Action<string> OnFailedToReceiveAdInterstitial;

#pragma warning disable 0067 // declared for the subscribers; no ad is ever received, shown or left here
    public static event Action OnReceiveAd;
    public static event Action OnPresentScreen;
    public static event Action OnDismissScreen;
    public static event Action OnLeaveApplication;

    public static event Action OnReceiveAdInterstitial;
    public static event Action OnPresentScreenInterstitial;
    public static event Action OnDismissScreenInterstitial;
    public static event Action OnLeaveApplicationInterstitial;

    public static event Action OnAdShown;
    public static event Action OnAdHidden;
#pragma warning restore 0067
    #endregion

    #region Listener registration
    private static GameObject listener;

    /// <summary>
    /// Registers the object that receives the ad answers and keeps it across scene loads;
    /// instanceFound turns true. An object handed in while instanceFound is already true and the
    /// registered listener still exists is a duplicate: it is destroyed so that one listener stays.
    /// </summary>
    public static void RetainGameObject(ref bool instanceFound, GameObject gameObject)
    {
        if (instanceFound && listener)
        {
            UnityEngine.Object.Destroy(gameObject);
            return;
        }
        instanceFound = true;
        listener = gameObject;
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
        Debug.Log("AdmobAdAgent: listener registered on " + listener.name);
    }
    #endregion

    #region Raising (used by AdmobAd)
    internal static void TriggerFailedToReceiveAdEvent(string err)
    {
        if (OnFailedToReceiveAd != null)
        {
            OnFailedToReceiveAd(err);
        }
    }

    internal static void TriggerFailedToReceiveAdInterstitialEvent(string err)
    {
        if (OnFailedToReceiveAdInterstitial != null)
        {
            OnFailedToReceiveAdInterstitial(err);
        }
    }
    #endregion

    #region Host entries
    /// <summary>
    /// Host entry: the player closes an interstitial, as the native plugin reports it. No ad
    /// fills here, so only a host raises this.
    /// </summary>
    public static void TriggerDismissScreenInterstitialEvent()
    {
        if (OnDismissScreenInterstitial != null)
        {
            OnDismissScreenInterstitial();
        }
    }

    /// <summary>
    /// Host entry: the ad is taken off the screen, as the native plugin reports it.
    /// </summary>
    public static void TriggerAdHiddenEvent()
    {
        if (OnAdHidden != null)
        {
            OnAdHidden();
        }
    }
    #endregion
}
