using UnityEngine;

/// <summary>
/// Base class for screens and popups. Control is handed back by calling Enable or Disable through
/// this type.
/// </summary>
public class Interactable : MonoBehaviour {

	void Start () {
	// Logs an error when the CanvasGroup is missing, because subclasses toggle
	// CanvasGroup.interactable.
	if( !GetComponent<CanvasGroup>())
        {
            Debug.LogError("asta tre sa aiba CanvasGroup");
        }
	}

    /// <summary>
    /// need to be overwrited by children to implement special action at disable
    /// </summary>
    public virtual void Disable()
    {
        Debug.Log("disable not overrwriten");
    }

    /// <summary>
    /// need to be overwrited by children to implement special action at enable
    /// </summary>
    public virtual void Enable()
    {
        Debug.Log("enable not overrwriten");
    }
}
