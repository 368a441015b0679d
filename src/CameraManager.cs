/*
 * Static helpers that hold the loading canvas and GUI camera passed in at start-up. They also find
 * and cache the scene camera, toggle cameras on and off, and report screen size and aspect ratio.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	private static Camera sceneCamera;
	public static Canvas loadingCanvas;
	public static GameObject guiCamera;
	
	public static void InitiateAllCameras(Canvas _loadingCanvas, GameObject _guiCamera)
	{
		if (_loadingCanvas == null)
		{
			Debug.LogError("_loadingCanvas not found");
		}
		loadingCanvas = _loadingCanvas;
		guiCamera = _guiCamera;
	}
	
	public static Camera GetSceneCamera() 
	{
		// Caches the first camera found that is not the GUI camera. A destroyed camera compares
		// equal to null, so the lookup runs again after a scene change.
		if (sceneCamera == null)
		{
			int numCamerasInScene = Camera.allCameras.Length;
			// Only warns; the search still runs whatever the count is.
			if (numCamerasInScene > 3)
			{
				Debug.LogWarning("There are more cameras in the scenes than should usually be");
			}
			
			foreach (Camera camera in Camera.allCameras)
			{
				Debug.Log(camera.gameObject != guiCamera);
				if (camera.gameObject != guiCamera) {
					sceneCamera = camera;
					break;
				}
			}
		}
		
		// Reached with null when every camera belongs to the GUI camera object or when no camera
		// exists. Callers then get null back.
		if (sceneCamera == null)
		{
			Debug.LogError("No scene camera available");
		}
		
		return sceneCamera;
	}
	
	public static void SetCameraStatus(Camera _camera, bool active)
	{
		_camera.enabled = active;
	}
	
	public static bool GetCameraStatus(Camera _camera)
	{
		return _camera.enabled;
	}
	
	public static Vector2 GetScreenResolution()
	{
		return new Vector2(Screen.width, Screen.height);
	}
	
	public static float GetAspectRatio()
	{
		// The float casts avoid integer division: 1920x1080 gives about 1.778, where integer
		// division would give 1.
		return (float)Screen.width / (float)Screen.height;
	}
}
