/*
 * Runs screen, scene and popup changes behind a loading animation. Each Load call starts the
 * covering half of the animation and attaches a handler to its positive-transition event. Once the
 * screen is covered, that handler either instantiates a screen prefab from Resources or loads a
 * scene by name. If autotransition was requested, it then plays the uncovering half, unloads
 * unused assets on the negative-transition event and raises onInterfaceWasLoaded; otherwise it
 * raises onMiddleTransitionReached and stops. Fields such as interfaceToLoad, levelToLoad and
 * continueTransition carry a single request between these callbacks, so a new request made before
 * the last one finishes overwrites them.
 */
using UnityEngine;

public class AssetsLoaderManager : MonoBehaviour, ILoader
{	
	/// <summary>
	/// Static, so any script can read it. Only LoadNewScene sets it, and the completion paths clear
	/// it.
	/// </summary>
	public static bool isLoading;
	/// <summary>
	/// Must be assigned before LoadNewScene runs, because that method calls Disable on it.
	/// </summary>
	public static GenericInterfaceController currentInterface;
	public event MiddleTransitionReached onMiddleTransitionReached;
	public event InterfaceWasLoaded onInterfaceWasLoaded;
	public event PopupWasClosed onPopupWasClosed;
	
	private ILoadingAnimation loadingAnimation;
	
	private string levelToLoad;
	private ScreenNames interfaceToLoad;
	private SceneNames currentScene;
	private GameObject interfaceToDestroy;
	private SavedProperties savedProperties;
	/// <summary>
	/// Set only by LoadInterfaceInNewScene. ContinueLevelTransition reads and clears it so that
	/// interfaceToLoad is instantiated after the new scene has loaded.
	/// </summary>
	private bool loadInterface;
	private GameObject currentLoadingInterface;
	/// <summary>
	/// True plays the uncovering half of the animation automatically. False stops at the covered
	/// point and raises onMiddleTransitionReached instead.
	/// </summary>
	private bool continueTransition;
	
	void Start()
	{
		loadingAnimation = gameObject.AddComponent<LoadingAnimationManager> ();
		savedProperties = GameManager.Instance.GetGameStatus().savedProperties;
	}
	
	public void TriggerMiddleTransitionReachedEvent()
	{
		if (onMiddleTransitionReached != null)
		{
			onMiddleTransitionReached();
		}
	}
	
	public void TriggerInterfaceWasLoadedEvent(ScreenNames currentLoadedScreen)
	{
		// isLoading is cleared here only when a listener is attached; with no listener the flag
		// keeps its value.
		if (onInterfaceWasLoaded != null)
		{
			isLoading = false;
			onInterfaceWasLoaded(currentLoadedScreen);
		}
	}
	
	public void TriggerPopupWasClosedEvent(GameObject parent)
	{
		if (onPopupWasClosed != null)
		{
			isLoading = false;
			onPopupWasClosed(parent);
		}
	}
	
	//load new level (scene)
	public void LoadInterface(ScreenNames screen, GameObject _interfaceToDestroy, bool autotransition, LoadingDirection direction, string graphicForLoad)
	{
		Debug.Log("1 LoadNewInterface" + screen);
		// The handler is attached after the animation starts, and BeginLoadingInterfaceProcess
		// detaches it when it runs.
		loadingAnimation.StartInterfaceTransition(graphicForLoad, direction);
		interfaceToLoad = screen;
		interfaceToDestroy = _interfaceToDestroy;
		continueTransition = autotransition;
		loadingAnimation.onPositiveTransitionDone += new PositiveTransitionDone(BeginLoadingInterfaceProcess); //register loadingAnimation event (PositiveTransitionDone)
		
	}
	/// <summary>
	/// Performs the same steps as LoadInterface.
	/// </summary>
	public void LoadNewInterface(ScreenNames screen, GameObject _interfaceToDestroy, bool autotransition, LoadingDirection direction, string graphicForLoad)
	{
		Debug.Log("1 LoadNewInterface" + screen);
		loadingAnimation.StartInterfaceTransition(graphicForLoad, direction);
		interfaceToLoad = screen;
		interfaceToDestroy = _interfaceToDestroy;
		continueTransition = autotransition;
		loadingAnimation.onPositiveTransitionDone += new PositiveTransitionDone(BeginLoadingInterfaceProcess); //register loadingAnimation event (PositiveTransitionDone)
	}
	
	public void LoadNewScene(SceneNames scene, bool autoTransition, LoadingDirection direction, string graphicForLoad)
	{
		isLoading = true;
		
		GameManager.Instance.GetCanvas().GetComponent<CanvasGroup>().interactable=false;
		currentInterface.Disable ();
		// Read again on each call, so the level number comes from the game status at the time of
		// the request.
		savedProperties = GameManager.Instance.GetGameStatus().savedProperties;
		loadingAnimation.StartInterfaceTransition(graphicForLoad, direction);
		
		if(scene == SceneNames.Game) {
			// Ten levels per world. For example, currentLevel 23 gives setWorld 22/10 = 2 and
			// setLevel 3, so "World_3_LVL_3". currentLevel 10 gives setWorld 0 and setLevel 10, so
			// "World_1_LVL_10".
			int setWorld = (savedProperties.currentLevel - 1) / 10 ;
			int setLevel = savedProperties.currentLevel - 10 * setWorld;
			levelToLoad = "World_"+ (setWorld+1) + "_LVL_" + setLevel;
		} else {
			if(scene == SceneNames.Shop) {
				// Assigned before currentScene is overwritten, so lastScreen holds the scene being
				// left. The Game branch never updates currentScene, so after a game level
				// lastScreen gets the last non-Game scene.
				ShopController.lastScreen = currentScene;
			}
			currentScene = scene;
			levelToLoad = scene.ToString();
		}
		
		continueTransition = autoTransition;
		loadingAnimation.onPositiveTransitionDone += new PositiveTransitionDone(BeginLoadingLevelProcess);
	}
	
	public void LoadInterfaceInNewScene(SceneNames scene, ScreenNames screen, bool autotransition, LoadingDirection direction, string graphicForLoad)
	{
		loadingAnimation.StartInterfaceTransition(graphicForLoad, direction);
		currentScene = scene;
		Debug.Log(levelToLoad);
		levelToLoad = scene.ToString();
		interfaceToLoad = screen;
		continueTransition = autotransition;
		loadInterface = true;
		loadingAnimation.onPositiveTransitionDone += new PositiveTransitionDone(BeginLoadingLevelProcess);
	}
	
	//load new popup
	public void LoadPopup(PopupNames popUp, GameObject lastInterface)
	{
		GameObject instantiatedPopup;
		
		// The last interface must carry an Interactable component. It is disabled before the popup
		// appears and is handed to GenericPopup through SetLastInterf.
		lastInterface.GetComponent<Interactable>().Disable();
		instantiatedPopup = Instantiate(Resources.Load("Popups/"+popUp.ToString())) as GameObject;
		// Renamed to the bare enum name so the instance drops the "(Clone)" suffix that
		// Instantiate adds.
		instantiatedPopup.name = popUp.ToString();
		Transform canvas = GameManager.Instance.GetCanvas().transform;
		
		instantiatedPopup.GetComponent<GenericPopup>().SetLastInterf(lastInterface);
		instantiatedPopup.transform.SetParent(canvas);
	}
	
	
	#region Interface Transition
	private void BeginLoadingInterfaceProcess() //call from LoadInterface after loadingAnimation
	{
		// Removing a newly built delegate works because delegates compare equal by target and
		// method. It does nothing when the handler was never attached, as when
		// ContinueLevelTransition calls this method directly.
		loadingAnimation.onPositiveTransitionDone -= new PositiveTransitionDone(BeginLoadingInterfaceProcess);
		Destroy(interfaceToDestroy);
		
		currentLoadingInterface = Instantiate(Resources.Load("Screens/"+ interfaceToLoad)) as GameObject;
		currentLoadingInterface.name = interfaceToLoad.ToString();
		
		if(continueTransition){	
			ContinueInterfaceTransition();
		} else {
			TriggerMiddleTransitionReachedEvent();
		}
		
	}
	
	private void ContinueInterfaceTransition()
	{
		loadingAnimation.ContinueInterfaceTransition();
		loadingAnimation.onNegativeTransitionDone += new NegativeTransitionDone(LoadingInterfaceComplete);
	}
	
	private void LoadingInterfaceComplete()
	{
		isLoading = false;
		loadingAnimation.onNegativeTransitionDone -= new NegativeTransitionDone(LoadingInterfaceComplete);
		// Runs after the uncovering animation, so assets of the destroyed screen are released only
		// once they are off screen.
		Resources.UnloadUnusedAssets ();
		Debug.Log("-----------------------------------------------------------------");
		TriggerInterfaceWasLoadedEvent(interfaceToLoad);
	}
	
	#endregion
	
	#region Scene Transition
	private void BeginLoadingLevelProcess() //call from LoadNewScene after loadingAnimation
	{
		// Resets time scale to 1 so the new scene starts at normal speed, whatever the previous
		// scene had set.
		Time.timeScale = 1;
		GeneralFunctions.StartLoadingIndicator();
		Application.LoadLevel(levelToLoad);
		loadingAnimation.onPositiveTransitionDone -= new PositiveTransitionDone(BeginLoadingLevelProcess);
	}
	
	/// <summary>
	/// Unity sends this message after a scene finishes loading. ReinitializeEveryScene runs before
	/// the transition continues or the middle event fires.
	/// </summary>
	private void OnLevelWasLoaded(int iLevel)
	{
		isLoading = false;
		Debug.Log("IV OnLevelWasLoaded - " + Application.loadedLevelName);
		
		GeneralFunctions.StopLoadingIndicator();
		GameManager.Instance.ReinitializeEveryScene();
		
		if(continueTransition){	
			ContinueLevelTransition();
		} else {
			TriggerMiddleTransitionReachedEvent();
		}
	}
	
	public void ContinueLevelTransition()
	{
		// True only for requests from LoadInterfaceInNewScene, whose screen is instantiated now
		// that the new scene exists.
		if(loadInterface) {
			loadInterface = false;
			// BeginLoadingInterfaceProcess hooks its own completion handler when it continues.
			BeginLoadingInterfaceProcess();
		} else {
			loadingAnimation.ContinueInterfaceTransition();
			loadingAnimation.onNegativeTransitionDone += new NegativeTransitionDone(LoadingLevelComplete);
		}
	}
	
	private void LoadingLevelComplete()
	{
		
		isLoading = false;
		loadingAnimation.onNegativeTransitionDone -= new NegativeTransitionDone(LoadingLevelComplete);
		Resources.UnloadUnusedAssets ();
		TriggerInterfaceWasLoadedEvent(interfaceToLoad);
	}
	#endregion
}
