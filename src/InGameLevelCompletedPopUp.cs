/*
 * Scores a finished level and shows the result popup. Start runs ManageLevelData, which turns
 * secondsThiLevel into stars, merges them with the saved stars, pays coins, advances currentLevel
 * by one and saves. ShowInterfaceInfo then fills the labels from those static results and animates
 * any new stars. Each click picks a target scene and goes through ShowInterstitial, which either
 * loads that scene at once via AdFinished or shows an ad first. secondsThiLevel and formatedTime
 * are not assigned in this class and must be set before the popup starts.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InGameLevelCompletedPopUp : GenericPopup
{
	public Button nextLevelButton;
	public Text nextLevelLabel;
	public Text menuLabel;
	public Text missionLabel;
	public Text limit1;
	public Text limit2;
	public Text limit3;
	public Text timeLabel;
	public Text coinsThisLevelLabel;
	public Text gasLabel;
	public Text coinsDetailsLabel;
	public Text totalCoinsLabel;
	public GameObject[] starsGo;

	public static string formatedTime;
	public static int secondsThiLevel;
	public static string timeString;
	public static int coinsThisLevel;
	public static int finalStars;
	public static int starsOwned;
	public static bool replayed;

	private SceneNames nextScene;
	private static bool gasRecieved;

	// Use this for initialization
	override public void Start ()
	{
		base.Start();
		ManageLevelData();
		ShowInterfaceInfo();
	}

	public static void ManageLevelData ()
	{
		replayed = false;
		gasRecieved = false;
		SavedProperties savedProperties = GameManager.Instance.GetGameStatus().savedProperties;
		// currentLevel is 1-based, so currentLevel - 1 indexes the level just played.
		starsOwned = savedProperties.starsOnEachLevel[savedProperties.currentLevel - 1];
		int starsDone = GetNumberOfStars(savedProperties.currentLevel - 1);
		
		// A slower replay never lowers the stored stars: if 2 are saved and this run earns 1,
		// finalStars is 2.
		finalStars = Mathf.Max(starsDone, starsOwned);
		savedProperties.starsOnEachLevel[savedProperties.currentLevel - 1] = (byte)(finalStars);
		coinsThisLevel = 0;
		GA.API.Design.NewEvent ("LvlCmplt:C" + savedProperties.currentLevel);
		// First completion: levelsDone 4 and currentLevel 5 become levelsDone 5 and currentLevel
		// 6, and the full reward for finalStars is paid.
		if (savedProperties.levelsDone == savedProperties.currentLevel -1) {
			savedProperties.levelsDone ++;
			savedProperties.currentLevel = savedProperties.levelsDone + 1;
			coinsThisLevel = Enums.coinsPerLevel[savedProperties.currentCar , finalStars];
		} else {
			// A replay pays only the gain between the old and new star tiers, plus the column 4
			// entry. Both branches leave currentLevel one higher than on entry.
			replayed = true;
			//we mean replayed
			coinsThisLevel = -Enums.coinsPerLevel[savedProperties.currentCar , starsOwned];
			coinsThisLevel += Enums.coinsPerLevel[savedProperties.currentCar , finalStars];
			coinsThisLevel += Enums.coinsPerLevel[savedProperties.currentCar , 4];
			savedProperties.currentLevel ++;
		}
		savedProperties.coins += coinsThisLevel;
		RewardWithGas ();

		// This achievement is only sent on a first completion, not on a replay.
		if (!replayed && savedProperties.levelsDone == 5) {
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Finish5Levels);
		}
		if (savedProperties.health >= 99) {
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.FinishOneLevelWithFullLife);
		}
		if (savedProperties.shield >= 99) {
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.FinishOneLevelWithFullShield);		
		}
		GameManager.Instance.GetGameStatus().SaveGameStatus();
	}

	/// <summary>
	/// ManageLevelData has already advanced currentLevel, so currentLevel - 1 is the number of the
	/// finished level and currentLevel - 2 is its 0-based row in starsLimits.
	/// </summary>
	void ShowInterfaceInfo ()
	{
		//header
		string missionString = textManager.GetText("missionCompleted");
		missionString = missionString.Replace("%X%", " " + (savedProperties.currentLevel - 1));
		missionLabel.text = missionString;

		//limits
		limit1.text = "< " + GetFormatedTime(Enums.starsLimits[savedProperties.currentLevel - 2, 2]);
		limit2.text = "< " + GetFormatedTime(Enums.starsLimits[savedProperties.currentLevel - 2, 1]);
		limit3.text = "< " + GetFormatedTime(Enums.starsLimits[savedProperties.currentLevel - 2, 0]);

		timeLabel.text = formatedTime;
		coinsThisLevelLabel.text = coinsThisLevel.ToString();
		gasLabel.text = gasRecieved ? textManager.GetText("plus1gas") : string.Empty;
		gasRecieved = false;

		//footer
		coinsDetailsLabel.text = textManager.GetText("coins");
		
		totalCoinsLabel.text = textManager.GetText("totalCoins") + ": " + savedProperties.coins;

		nextLevelLabel.text = textManager.GetText("continue");
		menuLabel.text = textManager.GetText("Garage_Scene");

		// After levels 10, 20 and 30, the next-level button is hidden. The menu button's parent is
		// renamed, so its clicks reach the Continue branch of PerformClickActions.
		if ((savedProperties.currentLevel - 1) %10 // this might not be the best idea
			 == 0) {
			nextLevelButton.gameObject.SetActive (false);
			menuLabel.text = textManager.GetText("continue");
			menuLabel.transform.parent.name = AllButtons.Continue_LevelCompletedPopup.ToString();
		}

		AnimateStars ();
	}

	public override void PerformClickActions (GameObject button)
	{
		if (button.name == AllButtons.LevelSelect_LevelCompletedPopup.ToString() ) {
			if ((savedProperties.currentLevel - 1) %10 // this might not be the best idea
				 == 0) {
				savedProperties.currentCar = Math.Min(2 ,savedProperties.currentCar);
			}
			nextScene = SceneNames.LevelSelect;
			ShowInterstitial();
		}
		if (button.name == AllButtons.Garage_LevelCompletedPopup.ToString() ) {
			nextScene = SceneNames.Garage;
			ShowInterstitial();
		}
		if (button.name == AllButtons.Continue_LevelCompletedPopup.ToString() ) {
			AddSound();
			Debug.Log (savedProperties.currentLevel);
			savedProperties.currentCar ++;
			if (savedProperties.currentCar > 2)
			{
				savedProperties.currentCar = 2;
			}

			// A level above 30 means level 30 was just finished. The level is pinned at 30 and the
			// game-completed popup opens instead of a scene.
			if (savedProperties.currentLevel > 30)
			{
				savedProperties.currentLevel = 30;
				loader.LoadPopup(PopupNames.GameCompleted_Popup , this.gameObject);
			}
			else
			{
				savedProperties.currentCar = Math.Min(2 ,savedProperties.currentCar);
				loader.LoadNewScene(SceneNames.LevelSelect , true , LoadingDirection.Default , LoadingGraphics.LoadingPrefab.ToString());
			}
		}
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so showAt is always 3. Counts 1 and 2
	/// go straight to AdFinished; count 3 resets the counter and shows an ad. Players who bought
	/// something, and the editor, always skip the ad. In the ad branch this method loads nothing
	/// itself.
	/// </summary>
	void ShowInterstitial ()
	{
		savedProperties.showAdsNumber ++;
		int showAt = UnityEngine.Random.Range (3,4);
		if (GameManager.Instance.GetGameStatus().savedProperties.hasBoughtSomething == true || Application.isEditor || showAt > savedProperties.showAdsNumber  ) {
			AdFinished("user hasBoughtSomething");
		} else {
			savedProperties.showAdsNumber =0;
			AdmobAdListener.target = this.gameObject;
			AdvertisementManager.ShowInterstitialAdd ();
		}
	}

	void AdFinished (string response)
	{
		if (nextScene == SceneNames.Garage) {
			AddSound ();
		}
		loader.LoadNewScene (nextScene, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
	}

	void AddSound ()
	{
		if (savedProperties.musicOn) {
			GameManager.Instance.GetSoundManager ().AddLoopSound (GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name, 
			                                                      true, true);
		} else {
			GameManager.Instance.GetSoundManager ().AddLoopSound (GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name, 
			                                                      false, true);
		}
	}

	/// <summary>
	/// Stars already owned appear at once, new stars grow from zero, and unearned stars are hidden.
	/// For example, with starsOwned 1 and finalStars 3, star 0 shows at once, star 1 animates at
	/// 1.2 s and star 2 at 1.5 s.
	/// </summary>
	void AnimateStars ()
	{
		int j = 0;
		for (int i =0 ; i <3 ; i++)
		{
			if (i < starsOwned)
			{
				starsGo[i].transform.localScale = Vector3.one;
			} else
			if (i+1 <= finalStars)
			{
				starsGo[i].transform.localScale = Vector3.zero;
				Hashtable ht = new Hashtable();
				ht.Add("time", 0.7f);
				ht.Add("scale",Vector3.one);
				ht.Add("delay",1.2f + 0.3f * j++);
				iTween.ScaleTo(starsGo[i] , ht);
			} else
			{
				starsGo[i].SetActive(false);
			}
		}
	}
	
	static void RewardWithGas()
	{
		gasRecieved = true;
	}

	/// <summary>
	/// Counts the time limits the run beats, using strict less-than. With limits 60, 90 and 120 in
	/// columns 0 to 2, a time of 80 s gives 2 stars and exactly 90 s gives 1.
	/// </summary>
	static int GetNumberOfStars(int level)
	{
		int result = 0;
		if (secondsThiLevel < Enums.starsLimits[level, 2])
		{
			result ++;
		}
		if (secondsThiLevel < Enums.starsLimits[level, 1])
		{
			result ++;	
		}
		if (secondsThiLevel < Enums.starsLimits[level, 0])
		{
			result ++;		
		}
		
		return result;
	}

	/// <summary>
	/// Only the minutes and seconds parts are used, so hours drop out: 3725 s gives "02:05".
	/// </summary>
	public static string GetFormatedTime(float timeInSeconds)
	{
		TimeSpan time = TimeSpan.FromSeconds(timeInSeconds);
		return string.Format("{0:D2}:{1:D2}",
		                     time.Minutes, time.Seconds);
	}
}
