using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

//this is useful for nested buttons, where i need to know which button is being pressed
//otherwise we could just make a script per button
[RequireComponent(typeof(Button))]
public class ButtonsEventTriggers : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	private IInput inputManager;
	
	void Start()
	{
		StartCoroutine(IntitializeButtoNEventTriggers());
	}
	
	/// <summary>
	/// Polls every frame until the input manager exists, and only then registers the click
	/// listener.
	/// </summary>
	IEnumerator IntitializeButtoNEventTriggers()
	{
		inputManager = GameManager.Instance.GetInputManager();
		while(inputManager == null)
		{
			inputManager = GameManager.Instance.GetInputManager();
			Debug.Log("INPUT MANAGER Not Found");
			yield return null;
		}
		Button btn = GetComponent<Button>();
		btn.onClick.AddListener(CallInputManager);
	}
	
	
	/// <summary>
	/// Pointer events can arrive before the input manager is found; the cursor still changes then.
	/// </summary>
	public void OnPointerEnter(PointerEventData data)
	{
		if(inputManager != null)
			inputManager.TriggerButtonPressedEvent(gameObject);
		GameManager.Instance.GetCursorManager().SetHoverCursor();
	}
	
	public void OnPointerExit(PointerEventData data)
	{
		if(inputManager != null)
			inputManager.TriggerButtonUpEvent(gameObject);
		GameManager.Instance.GetCursorManager().SetDefaultCursor();
	}
	
	/// <summary>
	/// Resets the cursor so that destroying a hovered button does not leave the hover cursor
	/// showing.
	/// </summary>
	void OnDestroy()
	{
		GameManager.Instance.GetCursorManager().SetDefaultCursor();
		GetComponent<Button>().onClick.RemoveAllListeners();
	}
	public void CallInputManager()
	{
		GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder, "interfata/BUTTON Plastic Light Switch Off (mono)", false);
		inputManager.TriggerButtonDownEvent(gameObject);
	}
}
