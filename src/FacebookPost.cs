/*
 * Posts a share to the Facebook feed, limited by a cooldown. PostIt reads the hours since the last
 * successful share from PlayerPrefs and posts once more than 12 have passed, calling FB.Init and
 * then logging in first if needed; otherwise it shows a wait message. ShareComplete stores the new
 * timestamp and grants the reward through ShopController. The static fbInit skips the init and
 * login on later shares.
 */
using UnityEngine;
using System;
using Facebook;
using UnityEngine.UI;

public class FacebookPost : MonoBehaviour
{
	#region Variables

	/// <summary>
	/// Becomes true only in LoginCallback after a successful login; until then PostIt goes through
	/// FB.Init, whose callback logs in and then posts.
	/// </summary>
	private static bool fbInit;
	/// <summary>
	/// Static so that static PostIt can write to it; ShopController reassigns it before each share
	/// attempt.
	/// </summary>
	public static Text waitingTime;

	#endregion

	#region MonoBehaviour

	private void Start()
	{
		waitingTime = transform.FindChild("Waiting Time").GetComponent<Text>();
	}

	#endregion MonoBehaviour

	#region Utility

	public static void PostIt()
	{
		int timeDifference = GetTimeDifference("facebookShareGunRider");
		DebugMessages.Write(timeDifference);
		// GetTimeDifference returns 13 for a first share, so this passes; after 5 hours the wait
		// message shows 7.
		if(timeDifference > 12)
		{
			if(fbInit)
			{
				Post();
			}else{
				FB.Init(OnInitComplete, OnHideUnity);
			}
		}else{

			string waitingMessage = GameManager.Instance.GetTextmanager().GetText("tryLaterFacebook");
			waitingMessage = waitingMessage.Replace("%X%", (12 - timeDifference).ToString());

			waitingTime.text = waitingMessage;
			waitingTime.gameObject.SetActive(true);
		}
	}
	
	private static void Post()
	{
		FB.Feed(toId : "", 
		        link: "https://play.google.com/store/apps/details?id=com.qualelix.gunrider" ,
		        linkName : "Gun Rider!", 
		        linkCaption : "Action game",
		        linkDescription : "Check out this cool action game.",
		       	picture: "http://www.qualelix.example/public/mobile-games/gun-rider/images/icon.png",
		       	mediaSource: "", 
		       	actionName: "",
		       	actionLink : "",
		       	reference: "",
		       	properties: null, 
		       	callback:ShareComplete);
	}

	private static void ShareComplete(FBResult response)
	{
		// A cancelled share returns before the timestamp is saved, so it gives no reward and
		// starts no cooldown.
		if (response.Text.Contains("cancelled")) {
			return;
		}

		// Saved as the text form of DateTime.ToBinary so that GetTimeDifference can rebuild it
		// with Convert.ToInt64 and DateTime.FromBinary.
		PlayerPrefs.SetString("facebookShareGunRider", System.DateTime.Now.ToBinary().ToString());
		ShopController.UserHasShared();
	}

	private static void OnInitComplete()
	{
		FB.Login("basic_info", LoginCallback );
	}
		
	private static void OnHideUnity(bool isGameShown)
	{
	}
	
	private static void LoginCallback(FBResult result) 
	{
		
		if (result.Error != null) 
		{
		} 
		else if (FB.IsLoggedIn) 
		{
			fbInit = true;

			Post();
		}
	}

	/// <summary>
	/// Returns 13 when the key is empty (the value PlayerPrefs.GetString gives for a missing key),
	/// when a day or more has passed, or when the hour part is over 12. Otherwise it returns the
	/// hour part of the elapsed time, so 3h40m gives 3.
	/// </summary>
	public static int GetTimeDifference(string currentAction)
	{ 
		string lastPostTime = PlayerPrefs.GetString(currentAction);
		Debug.Log(lastPostTime)   ;
		Debug.Log(lastPostTime == string.Empty);
		Debug.Log(lastPostTime == null);


		// in case not posted
		if(lastPostTime == string.Empty)
			return 13;

		DateTime currentTime = System.DateTime.Now;
		long tempLong = System.Convert.ToInt64(lastPostTime);
		DateTime lastPostTimeDate = DateTime.FromBinary(tempLong);
		TimeSpan timeDifference = currentTime.Subtract(lastPostTimeDate);
		
		if(timeDifference.Days > 0)
			return 13;

		if(timeDifference.Hours > 12)
			return 13;

		return timeDifference.Hours;
	}
	#endregion
}
