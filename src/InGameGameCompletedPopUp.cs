/*
 * Shows the game-completed message with a continue button, which loads the title screen through
 * the shared loader; no other button name is handled.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameGameCompletedPopUp : GenericPopup
{
	#region Variables
	public Text menuLabel;
	public Text infoText;

	#endregion
	
	#region MonoBehaviour
	public override void Start() 
	{
		base.Start();

		infoText.text = textManager.GetText("congratulations");

		menuLabel.text = textManager.GetText("continue");
	}

	#endregion
	
	#region Utility
	
	public override void PerformClickActions(GameObject button)
	{

		if(button.name == AllButtons.MenuButton_GameCompletedPopup.ToString() )
		{
			loader.LoadNewScene(SceneNames.TitleScreen, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
		}
		
	}

	#endregion
	
}
