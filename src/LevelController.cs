/*
 * Runs one level. A coroutine waits for the player car, interface, loader and saved status, lays
 * out the star markers and hooks the car's death and finish events. The level stays frozen, with
 * the timer paused, until the interface loads and the countdown animation ends. Static fields such
 * as stopCar, paused, carLife and carShield are read by other scripts. FixedUpdate slides the time
 * indicator and hides stars as limits pass, while finish or death pauses the timer, saves and
 * opens a popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelController : MonoBehaviour, ILevelController 
{
	private List<SoundProperties> listOfSounds;
	private GenericCar playerController;
	private PlayerInputController playerInputController;
	private ILoader loader;
	private GenericInterfaceController inGameInterface;
	
	private TimeManager timeManager;
	private GameStatus gameStatus;
	
	public static bool carDead;
	public static float carLife;
	public static float carShield;
	private int currentCar;
	public static bool stopCar;
	private Animator counterAnimator;
	private bool isTutorial;
	private bool isCounting;
	private bool showCounter = true;
	private bool showTutorial = true;
	
	private float timeFor3Stars;
	private float timeFor2Stars;
	private float timeFor1Stars;
	private float tempPosTimeIndicator;
	private float tempPosTimeIndicatorX;
	private RectTransform timeIndicator;
	public static GameObject soundsHolder;
	private Transform starContainer;

	void Awake() 
	{
		paused = false;
		// Unity's bool check is false for a destroyed object, so a previous level's instance
		// doesn't block this one; a live one keeps its place.
		if (Instance)
		{
			Debug.Log("exista deja!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			return;
		}
		Instance = this;
	}
	
	void Start() 
	{
		AdvertisementManager.LoadInterstitialAdd();
		StartCoroutine(InitializeLevelController());
	}
	
	private IEnumerator InitializeLevelController()
	{
		currentCar = GameManager.Instance.GetGameStatus().savedProperties.currentCar;
		// stopCar holds the car still until ResumeGame runs after the countdown.
		stopCar = true;
		GenericCar.autoAccelerate = false;
		carLife = 100;
		carShield = GameManager.Instance.GetGameStatus().savedProperties.shield;
		carDead = false;
		
		soundsHolder = new GameObject("SoundsHolder");
		soundsHolder.transform.position = Vector3.zero;
		
		GameObject playerGo = GameObject.Find("MainCar"+currentCar);
		if(playerGo == null)
		{
			for(int i=0;i<3;i++)
			{
				playerGo = GameObject.Find("MainCar" + i);
				if(playerGo)
				{
					// The found index is written back to the saved current car, so later lookups
					// use it.
					currentCar = GameManager.Instance.GetGameStatus().savedProperties.currentCar = i;
					break;
				}
			}
		}
		if(playerGo == null)
		{
			Debug.Log("acuma sigur nu-i nici o masina in scena");
			Debug.Break();
		}
		playerController = playerGo.GetComponent<GenericCar>();
		// Waits one frame at a time until the component exists; the loops below do the same for
		// the indicator, loader and status.
		while(playerController == null)
		{
			playerController = playerGo.GetComponent<GenericCar>();
			yield return null;
		}
		
		inGameInterface = GameObject.Find("InGameInterface").GetComponent<InGameInterfaceController>();
		
		timeIndicator = GameObject.Find("TimeIndicator").GetComponent<RectTransform>();
		while(timeIndicator == null)
		{
			timeIndicator = GameObject.Find("TimeIndicator").GetComponent<RectTransform>();
			yield return null;		
		}
		
		// The indicator's starting x is the full-width reference for both the star markers and the
		// indicator.
		tempPosTimeIndicator = timeIndicator.anchoredPosition.x;

		playerInputController = playerGo.AddComponent<PlayerInputController>() as PlayerInputController;
		
		loader = GameManager.Instance.GetAssetLoader();
		
		while(loader == null)
		{
			loader = GameManager.Instance.GetAssetLoader();
			yield return null;
		}
		
		gameStatus = GameManager.Instance.GetGameStatus();
		
		while(gameStatus == null)
		{
			gameStatus = GameManager.Instance.GetGameStatus();
			yield return null;
		}

		if(gameStatus.savedProperties.musicOn)
		{
			GameManager.Instance.GetSoundManager().AddLoopSound(GameManager.mainSoundHolder, GameManager.Instance.GetInGameSound().name, true, true);
		}
		timeManager = this.gameObject.AddComponent<TimeManager>() as TimeManager;
		timeManager.SetPositiveOrNegativeCounter(true);
			
		print("NIVEL CURENT " + gameStatus.savedProperties.currentLevel);
		
		playerController.onCarIsDead += new CarIsDead(GameOver);
		playerController.onFinishReached += new FinishReached(LevelComplete);
		if(gameStatus.savedProperties.currentLevel == 1)
		{
			GenericCar.onNextTutorial += new NextTutorial(Tutorial); 
		}
		
		// starsLimits is indexed by the 1-based level minus one. Column 0 holds the three-star
		// limit, 1 the two-star and 2 the one-star.
		timeFor1Stars = Enums.starsLimits[gameStatus.savedProperties.currentLevel - 1, 2];
		timeFor2Stars = Enums.starsLimits[gameStatus.savedProperties.currentLevel - 1, 1];
		timeFor3Stars = Enums.starsLimits[gameStatus.savedProperties.currentLevel - 1, 0];

		starContainer = GameObject.Find("StarContainer").transform;	
		
		float[] starseconds = new float[] {timeFor1Stars, timeFor2Stars, timeFor3Stars};
		
		for(int i = 0; i<3; i++)
		{
			RectTransform star = starContainer.GetChild(i).GetComponent<RectTransform>();
			// Each marker sits at x0 minus x0 times its limit over the one-star limit. With x0 300
			// and limits of 60, 45 and 30 seconds, the markers land at 0, 75 and 150.
			float pos = tempPosTimeIndicator - ((starseconds[i]/starseconds[0]) * tempPosTimeIndicator);
			star.anchoredPosition = new Vector2(pos, star.anchoredPosition.y);
		}
		
		isTutorial = gameStatus.savedProperties.isTutorial;

		// The countdown starts only once the interface reports it has loaded. Until then the timer
		// sits at zero, paused.
		loader.onInterfaceWasLoaded += StartCountingGame;
		timeManager.StartTimer(0);
		timeManager.PauseTimer();
	}
	
	public PlayerInputController GetPlayerInputController()
	{
		return playerInputController;
	}
	
	void FixedUpdate()	
	{
		// Nothing runs until the initialization has made the timer.
		if(timeManager == null)
			return;
		if(timeManager.GetFloatTime() < timeFor1Stars)
		{
			if(starsStillOn[0] && timeManager.GetFloatTime() > timeFor3Stars)
			{
				HideStar(0);
				if(isTutorial)
				{
					// The tutorial flag is cleared in the saved properties too, so the stars
					// tutorial shows once.
					gameStatus.savedProperties.isTutorial = isTutorial = false;
					Tutorial(PopupNames.TutorialStars_Popup);
				}
			}
			if(starsStillOn[1] && timeManager.GetFloatTime() > timeFor2Stars)
			{
				
				HideStar(1);
			}
			
			// The indicator slides from x0 to 0 over the one-star limit. With x0 300 and a limit
			// of 60, it is at 150 at 30 seconds, on the three-star marker.
			tempPosTimeIndicatorX = tempPosTimeIndicator*(timeFor1Stars - timeManager.GetFloatTime())/timeFor1Stars;
            timeIndicator.anchoredPosition = new Vector2(tempPosTimeIndicatorX, timeIndicator.anchoredPosition.y);
		}
		else
		{
			HideStar(2);
		}
	}
	
	private void HideStar(int numberOfStar)
	{
		// Children 0 to 2 are markers ordered one-, two-, three-star, so star 0 (the three-star
		// rating) maps to child 2. Children 3 to 5 are hidden by the same index plus 3.
		starContainer.GetChild(2 - numberOfStar).gameObject.SetActive(false);
		starContainer.GetChild(numberOfStar+3).gameObject.SetActive(false);
	}
	
	void Update()
	{
		if(isCounting)
		{
			// The counter prefab's animator is polled every frame until it reaches its Done state.
			if(counterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Done"))
			{
				isCounting = false;
				ResumeGame();
			}
		}
	}
	
	static bool[] starsStillOn = {true, true, true};
	
	private void StartCountingGame(ScreenNames currentInterface)
	{
		// Unsubscribing makes this run for the first interface load only.
		loader.onInterfaceWasLoaded -= StartCountingGame;
		if(showCounter)
		{
			StartTimeCounter();
		}
		else
		{
			ResumeGame();
		}
	}
	
	private void Tutorial(PopupNames popup)
	{
		if(showTutorial)
		{
			PauseGame();
			loader.LoadPopup(popup, inGameInterface.gameObject);
		}
	}
	

	public void StartTimeCounter()
	{
		paused = true;
		// The counter is parented to the canvas without keeping its world position, then centred
		// at unit scale.
		GameObject count = Instantiate(Resources.Load("Interfaces/Counter")) as GameObject;
		RectTransform canvasBoundaries = GameManager.Instance.GetCanvas().transform as RectTransform;
		count.GetComponent<RectTransform>().transform.SetParent(canvasBoundaries, false);
		count.transform.localPosition = new Vector3(0,0,0);
		count.transform.localScale = new Vector3(1, 1, 1);
		counterAnimator = count.GetComponent<Animator>();
		isCounting = true;
	}
	
	public void ResumeTime()
	{
		timeManager.ResumeTimer();
	}
	
	public void PauseGame()
	{
		paused = true;
		// Audio ignores the time scale, so sources are paused explicitly. A time scale of 0 also
		// stops FixedUpdate and scaled WaitForSeconds delays.
		GetAllSoundAndStop();
		Time.timeScale = 0f;
		Debug.Log("pause");
	}
	
	public void ResumeGame()
	{
		if(showCounter)
		{
			// Only the first resume removes the counter. Clearing showCounter makes later resumes
			// skip the countdown.
			Destroy(counterAnimator.gameObject);
			showCounter = false;	
		}
		paused = false;
		Time.timeScale = 1f;
		GetAllSoundAndPlay();
		stopCar = false;
		ResumeTime();
	}
	
	public static bool paused;


	public void ResumeGameWithCounter()
	{
		// Before the first countdown finishes, this runs the countdown again. After it, the game
		// is unpaused without touching stopCar or the timer.
		if(showCounter)
		{
			StartTimeCounter();
		}
		else
		{
			paused = false;
			Time.timeScale = 1f;
			Debug.Log("resume");
			GetAllSoundAndPlay();
		}
	}


	private float[] volumeValue;
	
	public class SoundProperties
	{
		public AudioSource audioSource;
		public bool playNow;
		
		public SoundProperties(AudioSource _audioSource, bool _playNow)
		{
			audioSource = _audioSource;
			playNow = _playNow;
		}
	}
	
	public void GetAllSoundAndStop()
	{
		
		AudioSource[] listaSunete = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		listOfSounds = new List<SoundProperties>();
		
		for (int i=0;i<listaSunete.Length;i++)
		{
			// MainSoundHolder is skipped, so the music loop keeps playing while paused.
			if(listaSunete[i].gameObject.name != "MainSoundHolder")
			{
				// Whether each source was playing is recorded, so GetAllSoundAndPlay restarts only
				// those. The list is replaced on every call.
				listOfSounds.Add(new SoundProperties(listaSunete[i], listaSunete[i].isPlaying));
				
				listaSunete[i].Pause();
			}
		}
	}
	
	public void GetAllSoundAndPlay()
	{
		// The list is null until the first pause.
		if(listOfSounds != null)
		{
			for(int i = 0; i<listOfSounds.Count;i++)
			{
				if(listOfSounds[i].playNow)
				{
					listOfSounds[i].audioSource.Play();
				}
			}
		}
	}

	public void StartGame() 
	{
		Debug.Log("Start Game");
	}

	public void LevelComplete() 
	{
		paused = true;
		GameManager.Instance.GetSoundManager().FadeOutLoop();
		// A new delegate with the same target and method removes the earlier subscription, so
		// finish and death each end the level at most once.
		playerController.onFinishReached -= new FinishReached(LevelComplete);
		playerController.onCarIsDead -= new CarIsDead(GameOver);
		
		timeManager.PauseTimer();
		inGameInterface.DisableInterface();
		GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder, "interfata/MUSIC EFFECT Orchestral Brass Positive 15 (stereo)", false);
		
		gameStatus.SaveGameStatus();
		stopCar = true;
		timeManager.PauseTimer();
		gameStatus.SaveGameStatus();
		
		// The time is truncated to whole seconds, so 47.8 becomes 47.
		InGameLevelCompletedPopUp.secondsThiLevel = (int)timeManager.GetFloatTime();
		InGameLevelCompletedPopUp.formatedTime = timeManager.GetFormatedTime();
		InGameLevelCompletedPopUp.timeString = timeManager.GetFormatedTime();
		loader.LoadPopup(PopupNames.LevelCompleted_Popup, inGameInterface.gameObject);
		GetAllSoundAndStop();
	}
	
	public void GameComplete() 
	{
		Debug.Log("Game Complete");
		loader.LoadPopup(PopupNames.GameCompleted_Popup, inGameInterface.gameObject);
		GetAllSoundAndStop();
	}
	
	public void GameOver() 
	{
		Debug.Log("Game Over");
		paused = true;
		GameManager.Instance.GetSoundManager().FadeOutLoop();
		playerController.onFinishReached -= new FinishReached(LevelComplete);
		playerController.onCarIsDead -= new CarIsDead(GameOver);

		GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder, "interfata/MUSIC EFFECT Orchestral Brass Negative 06 (stereo)", false);
		loader.LoadPopup(PopupNames.LevelFailed_Popup, inGameInterface.gameObject);
		stopCar = true;
		timeManager.PauseTimer();
		// Health resets to 100, and shield to 50 or 100 for armor 1 or 2. Any other armor value
		// leaves the shield as saved.
		gameStatus.savedProperties.health = 100;
		if(gameStatus.currentArmor == 1)
			gameStatus.savedProperties.shield = 50;
		if(gameStatus.currentArmor == 2)
			gameStatus.savedProperties.shield = 100;
		gameStatus.SaveGameStatus();
		GetAllSoundAndStop();
	}
	
	void OnDestroy()
	{
		// Removing a handler that was never added, as on levels other than 1, does nothing.
		GenericCar.onNextTutorial -= new NextTutorial(Tutorial);
	}
	
	public static LevelController Instance;
}
