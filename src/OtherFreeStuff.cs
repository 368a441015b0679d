/*
 * Handles the tweet, like and follow free actions. Each action opens a URL and sets an attempt
 * flag. When the app pauses, WaitForNet is scheduled half a second later; if the network is
 * reachable, it grants each pending reward once and clears that flag. Tweets use FacebookPost's
 * 12-hour check on their own PlayerPrefs key, while likes and follows are one-time flags in the
 * saved properties.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OtherFreeStuff : MonoBehaviour
{
	#region Variables

	public Text waitingTime;
	private SavedProperties savedProperties;
	private IMultilanguage textManager;

	/// <summary>
	/// Pending-action flags, set when a URL is opened and cleared in WaitForNet once the reward is
	/// granted.
	/// </summary>
	private bool attemptTweet;
	private bool attemptFollow;
	private bool attemptLike;

	#endregion
	
	#region MonoBehaviour
	private void Start()
	{
		StartCoroutine(Initialize());
	}

	private IEnumerator Initialize()
	{
		// The saved properties and the text manager are fetched only after the first frame ends.
		yield return new WaitForEndOfFrame();
		
		savedProperties = GameManager.Instance.GetGameStatus().savedProperties;
		textManager = GameManager.Instance.GetTextmanager();
	}
	private void OnApplicationPause(bool pauseStatus) 
	{
		if(pauseStatus)
		{
			// Scheduled when the app pauses, as happens when an opened URL takes focus.
			Invoke("WaitForNet",0.5f);
		}
	}
	#endregion

	#region Utility
	public void TweetIt()	
	{

		int timeCheck = FacebookPost.GetTimeDifference("tweetedGunRider");
		Debug.Log(timeCheck);
		// After 4 hours since the last tweet, the message shows 8 hours left.
		if(timeCheck > 12)
		{
			attemptTweet = true;
			Application.OpenURL("https://twitter.com/intent/tweet?text=I%20just%20played%20%23GunRider%20and%20it%27s%20awesome.%20Check%20it%20out%3A%20&url=https://play.google.com/store/apps/details?id=com.qualelix.gunrider");
		}else{
			string waitingMessage = textManager.GetText("tryLaterTwitter");
			waitingMessage = waitingMessage.Replace("%X%", (12 - timeCheck).ToString());

			waitingTime.text = waitingMessage;
			waitingTime.gameObject.SetActive(true);
		}
	}
	
	public void LikeUs()	
	{
		// A like is rewarded only once; after that, pressing does nothing.
		if(savedProperties.liked)
		{
			Debug.Log("You already recieved coins for FB like.");
			return;
		}
		Application.OpenURL("https://www.facebook.com/QUALELIX"); 
		attemptLike = true;
	}

	public void FollowUs()	
	{
		if(savedProperties.followed)
		{
			Debug.Log("You already recieved coins for Tw follow.");
			return;
		}

		Application.OpenURL("https://mobile.twitter.com/qualelix"); 
		attemptFollow = true;
	}

	void WaitForNet()
	{
		// With no connection, nothing is granted and the attempt flags stay set, so a later pause
		// tries again.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			waitingTime.gameObject.SetActive(true);
			waitingTime.text = textManager.GetText("badConnection");
		}else{
			if(attemptTweet)
			{
				// Stored in ToBinary form so that GetTimeDifference can read it for the next
				// cooldown check.
				PlayerPrefs.SetString("tweetedGunRider", System.DateTime.Now.ToBinary().ToString());
				ShopController.FreeActionReward(ShopController.FreeStuff.tweet);
				attemptTweet = false;
			}

			if(attemptFollow)
			{
				savedProperties.followed = true;
				ShopController.FreeActionReward(ShopController.FreeStuff.follow);
				attemptFollow = false;
			}
			
			if(attemptLike)
			{
				savedProperties.liked = true;
				ShopController.FreeActionReward(ShopController.FreeStuff.like);
				attemptLike = false;
			}
		}
	}
	#endregion
}
