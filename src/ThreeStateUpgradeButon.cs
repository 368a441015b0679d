/*
 * Sets an upgrade button's look from its index and the number of upgrades bought. Earlier buttons
 * show as owned, the matching one as clickable and later ones as unavailable. Only the clickable
 * button stays interactable, and its first child's Text uses textColor instead of white.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreeStateUpgradeButon : MonoBehaviour {
	public enum States { Clickable, Unavailable, Owned};
	
	public Sprite clickable;
	public Sprite unavalable;
	public Sprite owned;
	public static Color textColor = new Color(35 / 255.0f , 84 / 255.0f , 0/ 255.0f);
	
	private Button button;
	
	//currentUpgrade == number of upgrades bought
	public void Initialize (int currentButton , int currentUpgrade)
	{
		// With currentUpgrade 2, buttons 0 and 1 are Owned, button 2 is Clickable and buttons 3
		// onward are Unavailable.
		States outerState = States.Clickable;
		if (currentButton == currentUpgrade) {
			outerState = States.Clickable;
		} else if (currentButton < currentUpgrade) {
			outerState = States.Owned;
		} else {
			outerState = States.Unavailable;
		}
		
		button = GetComponent<Button>();
		
		button.interactable = (outerState == States.Clickable);
		if (outerState == States.Owned)
		{
			transform.GetChild(0).GetComponent<Text>().color = Color.white;
			GetComponent<Button>().image.sprite = owned;
		}
		else if (outerState == States.Unavailable)
		{
			transform.GetChild(0).GetComponent<Text>().color = Color.white;
			GetComponent<Button>().image.sprite = unavalable;
		}
		else if (outerState == States.Clickable)
		{
			transform.GetChild(0).GetComponent<Text>().color = textColor;
			GetComponent<Button>().image.sprite = clickable;
		}
	}
}
