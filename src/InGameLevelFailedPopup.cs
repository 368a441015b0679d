/*
 * Shown when a level is failed: it logs an analytics event and sets the failure text and the retry
 * and menu labels. Either click then goes through the every-third-time ad check before it reloads
 * the game scene or loads the garage.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameLevelFailedPopup : GenericPopup
{
	public Text[] buttonsLabels;
	public Button[] buttons;
	public Text informationalText;
	public Text missionFailed;
	
	private SceneNames nextScene;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		GA.API.Design.NewEvent ("LvlFailed:L" + savedProperties.currentLevel);

		buttonsLabels[0].text = textManager.GetText("retry");
		buttonsLabels[1].text = textManager.GetText("menu");
		informationalText.text = textManager.GetText("carIsDamaged");

		string missionString = textManager.GetText("missionFailed");
		// Nothing has advanced currentLevel here, so it is the failed level's own number, unlike
		// the currentLevel - 1 used after a completion.
		missionString = missionString.Replace("%X%", " " + savedProperties.currentLevel);
		missionFailed.text = missionString;
	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.RetryButton_LevelFailed.ToString() ) {
			GA.API.Design.NewEvent ("Restart:R" + GameManager.Instance.GetGameStatus().savedProperties.currentLevel);
			nextScene = SceneNames.Game;
			ShowInterstitial();
		}
		if (button.name == AllButtons.MainMenuButton_LevelFailed.ToString() ) {
			nextScene = SceneNames.Garage;
			ShowInterstitial();
		}
	}

	/// <summary>
	/// showAt is always 3 because the int overload of Random.Range excludes its upper bound. An ad
	/// shows on every third counted click and resets the counter; buyers and the editor go straight
	/// to AdFinished.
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
		// Only the garage route re-adds the main loop sound; a retry reloads the game scene
		// without it.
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
}
