/*
 * Shows the confirmation after a purchase or a free reward. The caller sets the static prize and
 * unlockedWorld fields before loading the popup, and Initialize reads them after the first frame
 * to choose and fill the localized message.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BuyConfirmationPopup : GenericPopup
{
	#region Variables
	
	public Text infoText;
	public Text okLabel;


	/// <summary>
	/// Replaces %X% in the message: a coin amount, or the last character of the product id when a
	/// world was unlocked.
	/// </summary>
	public static string prize;
	public static bool unlockedWorld = false;

	#endregion
	
	#region MonoBehaviour
	public override void Start() 
	{
		base.Start();
		StartCoroutine(Initialize());
	}
	
	private IEnumerator Initialize()
	{
		yield return new WaitForEndOfFrame();

		string infoString = string.Empty;

		if(BuyConfirmationPopup.unlockedWorld)
		{
			infoString = textManager.GetText("buyConfirmationUnlock");
			infoString = infoString.Replace("%X%", prize);
		}else{
			infoString = textManager.GetText("buyConfirmationCoins");
			infoString = infoString.Replace("%X%", prize);
		}
		

		infoText.text = infoString;
		okLabel.text = textManager.GetText("ok");
	}

	#endregion
	
	#region Utility
	
	public override void PerformClickActions(GameObject button)
	{

		// A click reported as "ScriptsHolder" closes the popup the same way the OK button does.
		if(button.name == AllButtons.OkButton_BuyConfirmation.ToString() || button.name == "ScriptsHolder")
		{
			ClosePopup();
		}

	}

	#endregion

}
