/*
 * Relays AdmobAdAgent's static ad events to optional debug log lines. For an interstitial failure,
 * an interstitial dismissal or a hidden ad, it also sends an AdFinished message with a reason
 * string to the shared target object. Awake registers this GameObject with the agent and calls
 * AdmobAd.Instance(). Handlers are attached while the component is enabled and removed when it is
 * disabled.
 */
using UnityEngine;

public class AdmobAdListener : MonoBehaviour {
    /// <summary>
    /// Static, so one receiver is shared by every listener; a null or destroyed target is skipped
    /// and no AdFinished message is sent.
    /// </summary>
    public static GameObject target;
    /// <summary>
    /// Controls only the DebugMessages lines; AdFinished messages are sent either way.
    /// </summary>
    public bool debug = true;
 
	/// <summary>
	/// Static flag passed by reference, so every instance of this component sees the same value.
	/// </summary>
	private static bool _instanceFound=false;
 
	// Use this for initialization
	void Awake () {
		AdmobAdAgent.RetainGameObject(ref _instanceFound, gameObject );
        AdmobAd.Instance();
	}

    /// <summary>
    /// The events are static, so each subscription here must be mirrored in OnDisable; a handler
    /// left attached would keep being called for a disabled or destroyed listener.
    /// </summary>
    void OnEnable()
    {
		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen += OnPresentScreen;
		AdmobAdAgent.OnDismissScreen += OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;

		AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;

        AdmobAdAgent.OnAdShown += OnAdShown;
        AdmobAdAgent.OnAdHidden += OnAdHidden;		
    }
 
    void OnDisable()
    {
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
		AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;

		AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;		

        AdmobAdAgent.OnAdShown -= OnAdShown;
        AdmobAdAgent.OnAdHidden -= OnAdHidden;

    }

    #region AdmobAdAgent
    void OnReceiveAd()
    {
        if( debug ) DebugMessages.Write(this.GetType().ToString() + " - OnReceiveAd() Fired.");
    }
   
    void OnFailedToReceiveAd(string err)
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err);
    }
   
    void OnPresentScreen()
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnPresentScreen() Fired.");
    }

    void OnDismissScreen()
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnDismissScreen() Fired.");
    }
   
    void OnLeaveApplication()
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnLeaveApplication() Fired.");
    }

    void OnReceiveAdInterstitial()
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");
    }
   
    void OnFailedToReceiveAdInterstitial(string err)
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
        
        // Unity's overloaded bool check treats a destroyed target as false as well as a null one.
        if (target)
		{
			// SendMessage calls AdFinished on every component of target with "Failed"; the other
			// paths pass "Dismiss" and "Hidden", so the receiver can tell them apart.
			target.SendMessage("AdFinished", "Failed");
		}
    }
   
    void OnPresentScreenInterstitial()
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
    }

    void OnDismissScreenInterstitial()
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
        
		if (target)
		{
			target.SendMessage("AdFinished", "Dismiss");
		}
    }
   
    void OnLeaveApplicationInterstitial()
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");
    }
    
    void OnAdShown()
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnAdShown() Fired.");
    }
    
    void OnAdHidden()
    {
        if (debug) DebugMessages.Write(this.GetType().ToString() + " - OnAdHidden() Fired.");
        
        if (target)
		{
			target.SendMessage("AdFinished", "Hidden");
		}
    }
    #endregion
}
