/*
 * Fire tutorial popup. Only its close button acts: it closes the popup, clears
 * GenericCar.tutorialTrigger and resumes play with the countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialFirePopup : GenericPopup
{
	public Text infoText;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();

		infoText.text = textManager.GetText("fireTutorial");
	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.CloseTutorialFire_Popup.ToString()) {
			ClosePopup();
			GenericCar.tutorialTrigger = false;
			LevelController.Instance.ResumeGameWithCounter();
		}
	}
}
