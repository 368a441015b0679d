using UnityEngine;

public class ResetScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		if(GUI.Button(new Rect(0,100,100,100),"Reset"))
		{
			// Reloads build scene 0, restarting the game from the start.
			Application.LoadLevel(0);
		}
	}

}
