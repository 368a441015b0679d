/*
 * When the clicked button's name equals PreloaderButton, it runs script in the hosting web page
 * that navigates the parent window. GameManager.url is passed as a query value, escaped, or empty
 * when null.
 */
using UnityEngine;

public class PreloaderCyneNor : GenericInterfaceController {

	// Use this for initialization
	public override void Start () {
		base.Start ();
	}

	public override void PerformClickActions(GameObject button) {
		if(button.name == AllButtons.PreloaderButton.ToString())
		{
			Application.ExternalEval("parent.location.href='http://www.gameportal.example/?utm_source="+System.Uri.EscapeDataString(GameManager.url ?? string.Empty)+"&utm_medium=preloader&utm_campaign=gun-rider'");
		}
	}
	
}
