/*
 * Runs the title screen. Start adds the looping main music once, guarded by a static flag; Update
 * relabels the buttons; clicks load scenes or popups, or open external links.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleScreenController : GenericInterfaceController
{
	#region variables

	public Text[] labels;


	#endregion variables
	
	#region MonoBehaviour
	public override void Start()
	{
		base.Start();

		// With music off, the loop is still added and then muted with volume 0; mainSoundOnScene
		// stops it from being added again on later visits.
		if(!gameStatus.savedProperties.musicOn)
		{
			if(!GameManager.mainSoundOnScene)
			{
				GameManager.mainSoundOnScene = true;
				GameManager.Instance.GetSoundManager().AddLoopSound(GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name , false , true);
				GameManager.mainSoundHolder.audio.volume = 0;
			}
		}else{
			if(!GameManager.mainSoundOnScene)
			{
				GameManager.mainSoundOnScene = true;
				GameManager.Instance.GetSoundManager().AddLoopSound(GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name , true , true);
			}
		}
	}
	private void Update()
	{
		// Relabels on every frame once co exists, so the labels follow any change in the texts co
		// returns.
		if(co == null)
			return;

		labels[0].text = co.GetText("play");
		labels[1].text = co.GetText("moregames");
	}

	
	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.PlayButton_TitleScreen.ToString())
		{

			// The first press shows the story and saves the flag before loading, so later presses
			// go straight to level select.
			if(!gameStatus.savedProperties.storyWasShowed)
			{
				gameStatus.savedProperties.storyWasShowed = true;
				gameStatus.SaveGameStatus();

				LoadNewScene(SceneNames.Story, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
			}else{
				LoadNewScene(SceneNames.LevelSelect , true , LoadingDirection.TopToBottom, LoadingGraphics .LoadingPrefab.ToString());
			}
		}

		// The back button or a "ScriptsHolder" click opens the exit confirmation rather than
		// quitting.
		if(button.name == AllButtons.BackButton_TitleScreen.ToString() || button.name == "ScriptsHolder")
		{
			LoadPopup(PopupNames.ExitConfirmation_Popup);
		}

		if(button.name == AllButtons.SettingsButton_TitleScreen.ToString())
		{
			LoadPopup(PopupNames.Settings_Popup);
		}

		if(button.name == AllButtons.GooglePlayButton .ToString())
		{			
			// ExternalEval runs script in the page that hosts the game and changes the parent
			// page's location; it only has an effect in a browser build.
			Application.ExternalEval("parent.location.href='https://play.google.com/store/apps/details?id=com.qualelix.gunrider'");
			GA.API.Design.NewEvent("GooglePlay:TitleScreen");
		}

		if(button.name == AllButtons.MoreGamesButton_TitleScreen.ToString())
		{
			// GameManager.url is put in as the utm_source value of the link.
			Application.ExternalEval("parent.location.href='http://www.cynenor.example/?utm_source=" + GameManager.url + "&utm_medium=more-games-titleScreen&utm_campaign=gun-rider'");
		}

		
		if(button.name == AllButtons.LogoButton.ToString())
		{
			Application.ExternalEval("parent.location.href='http://www.cynenor.example/?utm_source=" + GameManager.url + "&utm_medium=logo&utm_campaign=gun-rider'");
		}
		
		if(button.name == AllButtons.TwitterButton_TitleScreen.ToString())
		{
			GeneralFunctions.GoToURL("https://mobile.twitter.com/qualelix");
		}
		
		if(button.name == AllButtons.FacebookButton_TitleScreen.ToString())
		{
			GeneralFunctions.GoToURL("https://www.facebook.com/QUALELIX");
		}
	}
	
	#endregion Utility
}
