/*
 * Confirms wiping progress; any button closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetConfirmationPopup : GenericPopup
{
	public Text infoText;
	public Text yesLabel;
	public Text noLabel;
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		
		infoText.text = textManager.GetText("confirmReset");
		yesLabel.text = textManager.GetText("yes");
		noLabel.text = textManager.GetText("no");
	}
	
	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.Yes_ResetPopup.ToString()) {
			// These flags must be read before PlayerPrefs.DeleteAll and the fresh SavedProperties,
			// then written back and saved. That way a reset keeps the sound, music and purchase
			// settings; reading them after the wipe would give defaults.
			bool soundStatus = GameManager.Instance.GetGameStatus().savedProperties.soundOn;
			bool musicStatus = GameManager.Instance.GetGameStatus().savedProperties.musicOn;
			bool hasBoughtSomething = GameManager.Instance.GetGameStatus().savedProperties.hasBoughtSomething;
			PlayerPrefs.DeleteAll();	
			GameManager.Instance.GetGameStatus().LoadGameStatus( new SavedProperties());
			GameManager.Instance.GetGameStatus().savedProperties.soundOn = soundStatus;
			GameManager.Instance.GetGameStatus().savedProperties.musicOn = musicStatus;
			GameManager.Instance.GetGameStatus().savedProperties.hasBoughtSomething = hasBoughtSomething;
			GameManager.Instance.GetGameStatus().SaveGameStatus();	
		}
		ClosePopup();
	}
}
