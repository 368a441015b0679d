/*
 * Pause popup. Resume closes it and restarts play with a countdown once the loader reports the
 * close. Menu and restart go through the every-third-time ad check before they load the garage or
 * reload the game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenuPopup : GenericPopup
{
	public Text restartLabel;
	public Text resumeLabel;
	public Text menuLabel;
	public Button restartButton;
	
	private SceneNames nextScene;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		menuLabel.text = textManager.GetText("menu");
		resumeLabel.text = textManager.GetText("resume");
		restartLabel.text = textManager.GetText("restart");
		TriggerEvent.TriggerObjectDestroyEvent();
	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.Menu_PausePopUp.ToString()) {
			nextScene = SceneNames.Garage;
			ShowInterstitial();
		}
		// A click reported as "ScriptsHolder" also resumes. ResumeGameEvent runs when the loader
		// fires onPopupWasClosed.
		if (button.name == AllButtons.Resume_PausePopUp.ToString() || button.name == "ScriptsHolder" ) {
			ClosePopup();
			loader.onPopupWasClosed += ResumeGameEvent;
		}
		if (button.name == AllButtons.Restart_PausePopUp.ToString()) {
			GA.API.Design.NewEvent ("Restart:R" + GameManager.Instance.GetGameStatus().savedProperties.currentLevel);
			// Restart fades the loop music out; the garage route re-adds it in AdFinished instead.
			GameManager.Instance.GetSoundManager().FadeOutLoop();
			nextScene = SceneNames.Game;
			ShowInterstitial();
		}
	}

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
	/// Unsubscribes itself first, so a later popup close does not resume the game a second time.
	/// </summary>
	void ResumeGameEvent(GameObject obj)
	{
		loader.onPopupWasClosed -= ResumeGameEvent;
		LevelController.Instance.ResumeGameWithCounter();
	}
}
