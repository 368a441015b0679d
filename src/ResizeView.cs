/*
 * Fits the orthographic camera to this renderer, adding 7 to its half-height in portrait and 3 in
 * landscape and leaving square screens unchanged, then loads the title screen after 7 seconds.
 */
using UnityEngine;

public class ResizeView : GenericInterfaceController {

	// Use this for initialization
	public override void Start () {
		base.Start();
		if(Screen.height>Screen.width)
		{
			Camera.main.orthographicSize  = renderer.bounds.extents.y+7;
		}
		else if(Screen.height<Screen.width)
		{
			Camera.main.orthographicSize  = renderer.bounds.extents.y+3;
		}
		// Invoke finds LoadGame by name, so renaming the method stops the scene change.
		Invoke("LoadGame",7);
	}

	void LoadGame()
	{
		GameManager.Instance.GetAssetLoader().LoadNewScene(SceneNames.TitleScreen,true,LoadingDirection.TopToBottom,LoadingGraphics.LoadingPrefab.ToString());
	}
	
}
