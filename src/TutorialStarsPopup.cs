/*
 * Stars tutorial popup with an OK label. Only its close button acts: it closes the popup, clears
 * GenericCar.tutorialTrigger and resumes play through ResumeGameWithCounter.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStarsPopup : GenericPopup
{
	public Text infoText;
	public Text okLabel;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		infoText.text = textManager.GetText("starsTutorial");
		okLabel.text = textManager.GetText("ok");
		
	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.CloseTutorialStars_Popup.ToString()) {
			ClosePopup();
			GenericCar.tutorialTrigger = false;
			LevelController.Instance.ResumeGameWithCounter();
		}
	}
}
