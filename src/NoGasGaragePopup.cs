/*
 * Shows the out-of-gas message with OK and refill labels, set one frame late after
 * WaitForEndOfFrame. OK or a "ScriptsHolder" click closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NoGasGaragePopup : GenericPopup
{
	public Text infoText;
	public Text okLabel;
	public Text refill;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		StartCoroutine(Initialize());
	}

	private IEnumerator Initialize()
	{
		//wait for GameManager to be initialized
		yield return new WaitForEndOfFrame();
		
		infoText.text = textManager.GetText("noGas");
		okLabel.text = textManager.GetText("ok");
		refill.text = textManager.GetText("refill");
	}
	
	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.OkButton_NoGasGarage_Popup.ToString() || button.name == "ScriptsHolder") {
			ClosePopup();
		}
		if (button.name == AllButtons.Refill_NoGasGarage_Popup.ToString()) {
		}
	}
}
