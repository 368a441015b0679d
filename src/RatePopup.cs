/*
 * Asks the player to rate the game. Yes opens a store page, marks rated, saves and logs success;
 * any other button logs failure. Every click closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePopup : GenericPopup {
	public Text infoText;
	public Text yesLabel;
	public Text noLabel;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();

		infoText.text = textManager.GetText("ratePopup");
		yesLabel.text = textManager.GetText("yes");
		noLabel.text = textManager.GetText("later");
	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.Yes_Rate_Popup.ToString()) {
			GeneralFunctions.GoToURL("market://details?id=com.example.gunrider"); 
			GameManager.Instance.GetGameStatus().savedProperties.rated = true;
			GameManager.Instance.GetGameStatus().SaveGameStatus();
			GA.API.Design.NewEvent("Rate:Success");

		} else {
			GA.API.Design.NewEvent("Rate:Failed");
		}
		ClosePopup();
	}
}
