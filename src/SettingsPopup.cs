/*
 * Buttons toggle sound, music, quality and vibration, cycle the language, or open the reset
 * confirmation. After every click, UpdateLabels re-reads the saved properties, rewrites the labels
 * and saves, so each change is stored at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopup : GenericPopup
{
	public Text[] labels;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		UpdateLabels();
	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.SoundButton_SettingsPopup.ToString())
		{
			savedProperties.soundOn = !savedProperties.soundOn;
		}
		if (button.name == AllButtons.QualityButton_SettingsPopup.ToString())
		{
			savedProperties.qualityHigh = !savedProperties.qualityHigh;
		}
		if (button.name == AllButtons.MusicButton_SettingsPopup.ToString())
		{
			savedProperties.musicOn = !savedProperties.musicOn;
			
			if (savedProperties.musicOn) {
				GameManager.Instance.GetSoundManager ().FadeInLoop();
			}
			else
			{
				GameManager.Instance.GetSoundManager().FadeOutLoop();
			}
		}
		if (button.name == AllButtons.VibrationButton_SettingsPopup.ToString())
		{
			savedProperties.vibrationOn = !savedProperties.vibrationOn;
		}
		if (button.name == AllButtons.LanguageButton_SettingsPopup.ToString())
		{
			// Stepping past the last SuportedLanguages member gives an unnamed value whose
			// ToString is digits. The numeric parse catches that and wraps to EN.
			TextManager.currentLanguage = (SuportedLanguages)((int)TextManager.currentLanguage + 1);
			int a = 0;
			bool isNumeric = System.Int32.TryParse( TextManager.currentLanguage.ToString() , out a);
			if (isNumeric) {
				TextManager.currentLanguage= SuportedLanguages.EN;
			}
			// When the API level parsed from the OS string is 14 or lower, AR is skipped and EN is
			// used.
			if (DeviceChecking.getAPIFromString( SystemInfo.operatingSystem ) <= 14 &&
			    TextManager.currentLanguage == SuportedLanguages.AR) {
				TextManager.currentLanguage= SuportedLanguages.EN;
			}
			savedProperties.lang = TextManager.currentLanguage;
		}
		UpdateLabels();
		if (button.name == AllButtons.ResetButton_SettingsPopup.ToString())
		{
			// ResetButtons is hooked before the confirmation opens, so the labels refresh once it
			// closes; the handler then unhooks itself.
			loader.onPopupWasClosed += ResetButtons;
			loader.LoadPopup(PopupNames.ResetConfirmation_Popup, this.gameObject);
		}
		
		if (button.name == AllButtons.CloseButton_SettingsPopup.ToString() || button.name == "ScriptsHolder" ) {
			ClosePopup();
		} 
	}

	void ResetButtons (GameObject go)
	{
		loader.onPopupWasClosed -= ResetButtons;
		UpdateLabels();
	}

	/// <summary>
	/// savedProperties is re-fetched first because a confirmed reset loads a new SavedProperties
	/// object. labels needs six entries: quality, music, sound, language, reset, vibration.
	/// </summary>
	void UpdateLabels ()
	{
		savedProperties = GameManager.Instance.GetGameStatus().savedProperties;
		bool qualityBOol = savedProperties.qualityHigh;
		string text = qualityBOol ? textManager.GetText("qualityH") : textManager.GetText("qualityL");
		labels[0].text = text;

		bool musicBool = savedProperties.musicOn;
		text = musicBool ? textManager.GetText("musicOn") : textManager.GetText("musicOff");
		labels[1].text = text;
		
		bool soundBool = savedProperties.soundOn;
		text = soundBool ? textManager.GetText("soundOn") : textManager.GetText("soundOff");
		labels[2].text = text;
		
		labels[3].text = textManager.GetText("language") + " " + TextManager.currentLanguage.ToString();
		labels[4].text = textManager.GetText("reset");

		bool vibrationBool = savedProperties.vibrationOn;
		text = vibrationBool ? textManager.GetText("vibrationOn") : textManager.GetText("vibrationOff");
		labels[5].text = text;
		
		GameManager.Instance.GetGameStatus().SaveGameStatus();
	}
}
