/*
 * Runs the shop screen: in-app packs, restoring purchases, going back, and five free coin actions.
 * Start localizes the free buttons, finds the InApps and OtherFreeStuff components on the same
 * object, and publishes itself as instance so that static reward callbacks can reach it. Clicks
 * are routed by button name: names beginning "gunrider." start a purchase, and "FreeN" runs free
 * action N. Every free action ends in FreeActionReward, which adds coins, saves, refreshes the
 * buttons and shows BuyConfirmationPopup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ShopController : GenericInterfaceController
{
	#region variables

	/// <summary>
	/// Set in Start; FreeActionReward and InApps.onPurchased use it, so a shop must have started
	/// first.
	/// </summary>
	public static ShopController instance;

	/// <summary>
	/// Indexed by FreeStuff values, so the element order must match the enum.
	/// </summary>
	public Free[] freeStuff;
	/// <summary>
	/// The scene the back button returns to.
	/// </summary>
	public static SceneNames lastScreen = SceneNames.TitleScreen;
	public Text restore;
	public Text ads;

	private InApps inApps;
	private OtherFreeStuff otherFreeStuff;

	/// <summary>
	/// Coins per free action, indexed by FreeStuff; Initialize also indexes it by position in
	/// freeStuff, so it needs at least as many entries.
	/// </summary>
	static int[] freeRewards = new int[] {300, 300, 300, 300, 300};

	public enum FreeStuff {fbShare, like, tweet, follow, videoAd};

	#endregion variables
	
	#region MonoBehaviour
	public override void Start()
	{
		base.Start();
		
		Initialize();

		inApps = gameObject.GetComponent<InApps>();
		if(!inApps)
		{
			Debug.LogError("inapps");
		}
		
		otherFreeStuff = gameObject.GetComponent<OtherFreeStuff>();

		RefreshFreeButtons();

		instance = this;

		restore.text = co.GetText("restore");
		ads.text = co.GetText("removeAds");
	}



	
	private void Initialize()
	{
		// Element i uses the text key "freeAction" plus i+1, so index 0 reads freeAction1.
		for(int i = 0; i < freeStuff.Length; i++)
		{
			string coinsString = co.GetText("reward");
			coinsString = coinsString.Replace("%X%", freeRewards[i].ToString());
			freeStuff[i].coins.text = coinsString;
			freeStuff[i].label.text = co.GetText("freeAction" + (i+1));
		}

		if(savedProperties.liked)
		{
			freeStuff[(int)FreeStuff.like].GetComponent<Button>().interactable = false;
			freeStuff[(int)FreeStuff.like].GetComponent<Button>().image.color = Color.gray;
		}

		if(savedProperties.followed)
		{
			freeStuff[(int)FreeStuff.follow].GetComponent<Button>().interactable = !savedProperties.followed; 
			freeStuff[(int)FreeStuff.follow].GetComponent<Button>().image.color = Color.gray;
		}
		
	}

	private void EnableButtons(GameObject go)
	{
		base.EnableButtons();
	}

	
	public override void PerformClickActions(GameObject button)
	{
		if(button.name.StartsWith("gunrider."))
		{
			GA.API.Business.NewEvent("Try Purchase", button.name, 1);
			Unibiller.initiatePurchase(button.name);
		}

		if(button.name.StartsWith("Free"))
		{
			// The number after "Free" is the action index, so "Free2" runs tweet; a suffix that is
			// not a number makes int.Parse throw.
			DoFreeAction(int.Parse(button.name.Substring(4)));
		}

		if(button.name == AllButtons.RestorePurchases_Shop.ToString())
		{
			Unibiller.restoreTransactions();
		}

		if(button.name == AllButtons.Back_Banner .ToString() || button.name == "ScriptsHolder")
		{
			LoadNewScene(lastScreen, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString() );
		}

	}

	void DoFreeAction(int currentFreeAction)
	{
		if(currentFreeAction == (int)ShopController.FreeStuff.fbShare)
		{
			// The Facebook share writes its wait message into the same label the other free
			// actions use.
			FacebookPost.waitingTime = otherFreeStuff.waitingTime;
			GA.API.Design.NewEvent("Try Free:" + FreeStuff.fbShare.ToString());
			FacebookPost.PostIt();
		}else if(currentFreeAction == (int)ShopController.FreeStuff.follow)
		{
			GA.API.Design.NewEvent("Try Free:" + FreeStuff.follow.ToString());
			otherFreeStuff.FollowUs();
		}else if(currentFreeAction == (int)ShopController.FreeStuff.like)
		{
			GA.API.Design.NewEvent("Try Free:" + FreeStuff.like.ToString());
			otherFreeStuff.LikeUs();
		}else if(currentFreeAction == (int)ShopController.FreeStuff.tweet)
		{
			GA.API.Design.NewEvent("Try Free:" + FreeStuff.tweet.ToString());
			otherFreeStuff.TweetIt();
		}else if(currentFreeAction == (int)ShopController.FreeStuff.videoAd)
		{
			Debug.Log("video ad");
		}
		else{
			
			Debug.Log("something else!!!!!!!!!!!!!" + currentFreeAction);
		}
	}


	public static void UserHasShared()
	{
		Debug.Log("complete");
		FreeActionReward(ShopController.FreeStuff.fbShare);
	}

	/// <summary>
	/// A tweet, for example, adds freeRewards[2] = 300 coins, saves, and the popup shows 300.
	/// </summary>
	public static void FreeActionReward(FreeStuff action)
	{
		GA.API.Design.NewEvent("Success Free:" + action.ToString());
		
		GameStatus gameStatus = GameManager.Instance.GetGameStatus();
		gameStatus.savedProperties.coins += freeRewards[(int)action];
		gameStatus.SaveGameStatus();

		instance.RefreshFreeButtons();

		BuyConfirmationPopup.unlockedWorld = false;
		BuyConfirmationPopup.prize = freeRewards[(int)action].ToString();
		GameManager.Instance.GetAssetLoader().LoadPopup(PopupNames.BuyConfirmationPopup , instance.gameObject);
	}

	/// <summary>
	/// Only follow and like are one-time actions; share and tweet stay enabled and are limited by
	/// their cooldowns.
	/// </summary>
	private void RefreshFreeButtons()
	{
		if(savedProperties.followed)
		{
			freeStuff[(int)FreeStuff.follow].GetComponent<Button>().interactable = false;
		}

		if(savedProperties.liked)
		{
			freeStuff[(int)FreeStuff.like].GetComponent<Button>().interactable = false;
		}
	}
	
	#endregion Utility

}
