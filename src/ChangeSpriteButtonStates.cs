using UnityEngine;

//This class changes sprites from a tileset based on the corresponding button states
//Ideally this should be used on top of a ButtonEventTriggers,
//that way we trigger events directly from a single button and not across all buttons
public class ChangeSpriteButtonStates : MonoBehaviour
{
	public Sprite normalTexture;
	public Sprite hoverTexture;

	public bool scale = false;
	public bool sprite = false;

	public float scaleValue;
	
	/// <summary>
	/// Shows hoverTexture or normalTexture depending on whether the input manager reported this
	/// button as hovered.
	/// </summary>
	private SpriteRenderer BG;
	private IInput inputInterface;
	private Vector3 currentScale;

	private bool buttonPressedScale = false;
	private bool buttonPressedSprite = false;

	private void OnDisable()
	{
		inputInterface.onButtonHover -= ButtonPressed;
	}

	/// <summary>
	/// Subscribes again when the button is shown again; the first time, Start subscribes.
	/// </summary>
	private void OnEnable()
	{
		if(inputInterface != null)
			inputInterface.onButtonHover += ButtonPressed;
	}

	private void ButtonPressed(GameObject button)
	{
		// Matches by object name, so buttons that share a name all react to each other's hover.
		if(button.name == gameObject.name)
		{
			buttonPressedScale = true;
			buttonPressedSprite = true;
		}
	}

	private void Start ()
	{
		BG = gameObject.GetComponent<SpriteRenderer>();

		inputInterface = GameManager.Instance.GetInputManager();
		inputInterface.onButtonHover += ButtonPressed;

		currentScale = gameObject.transform.localScale;
	}

	private void ChangeSprite()
	{
		if(buttonPressedSprite)
		{
			if(BG.sprite != hoverTexture)
				BG.sprite = hoverTexture;
		}
		else
		{
			if(BG.sprite != normalTexture)
				BG.sprite = normalTexture;
		}
		// The flag is cleared after each frame, so the hover state holds only while hover events
		// keep arriving.
		buttonPressedSprite = false;
	}

	private void ChangeScale()
	{
		if(buttonPressedScale)
		{
			// Scales up only from the stored resting scale, so repeated hovers do not compound.
			// Leaving hover restores the scale captured in Start.
			if(transform.localScale == currentScale)
				transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
		}
		else
		{
			if(transform.localScale != currentScale)
				transform.localScale = currentScale;
		}
		buttonPressedScale = false;
	}

	private void Update ()
	{
		if(sprite)
			ChangeSprite ();
		if(scale)
			ChangeScale ();
	}
}
