/*
 * Confirms a refill of the static amount, which is shown green in place of %X%. Yes only logs an
 * analytics event, and every button closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefillPopup : GenericPopup
{
	public Text infoText;
	public Text yesLabel;
	public Text noLabel;
	public static int amount;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();

		string tempString = textManager.GetText("confirmRfill");
		tempString = tempString.Replace("%X%", GeneralFunctions.ColoredText(amount , "green"));
		infoText.text = tempString;
		yesLabel.text = textManager.GetText("yes");
		noLabel.text = textManager.GetText("no");
	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.Yes_RefillPopup.ToString()) {
			GA.API.Design.NewEvent ("Refill");
		}
		ClosePopup();
	}
}
