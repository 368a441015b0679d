/*
 * Registers this canvas with GameManager and renders it through the GUICamera object.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour {

	void Awake () {
		GameManager.Instance.SetCanvas(gameObject);
		GetComponent<Canvas>().worldCamera = GameObject.Find ("GUICamera").GetComponent<Camera>();
	}
}
