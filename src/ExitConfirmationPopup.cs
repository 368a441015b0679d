/*
 * Asks the player to confirm quitting. Start fills the question and the Yes/No labels from the
 * text manager, and a click either quits the application or closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitConfirmationPopup : GenericPopup
{
	#region Variables
	public Text infoText;
	public Text yesLabel;
	public Text noLabel;
	#endregion
	
	#region MonoBehaviour
	public override void Start() 
	{
		base.Start();
		
		infoText.text = textManager.GetText("confirmExit");

		yesLabel.text = textManager.GetText("yes");
		noLabel.text = textManager.GetText("no");
	}

	#endregion
	
	#region Utility
	
	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.Yes_ExitPopup.ToString())
		{
			Application.Quit();
		}

		// A click reported as "ScriptsHolder" is treated like No and dismisses the popup.
		if(button.name == AllButtons.No_ExitPopup.ToString() || button.name == "ScriptsHolder")
		{
			ClosePopup();
		}

	}

	#endregion
	
}
