/*
 * A persistent singleton that builds the game's service objects, holds them behind paired setters
 * and getters, and runs the startup sequence. Awake keeps the first instance and destroys later
 * copies. Instantiate creates the optional services chosen by the inspector flags, then the core
 * ones, and StartGameManager checks them, loads saved data and starts the ad. Update then drives a
 * chain of three flags (ad closed, logo closed, video closed). Each completion handler sets its
 * flag, and on the next frame Update starts the following stage or marks it skipped. When the last
 * stage ends, the title screen is loaded if showTitleScreen is set.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public const string aplicationMarketURL = "https://play.google.com/store/apps/details?id=com.qualelix.gunrider";
    public const string aplicationMarketIntent = "market://details?id=com.qualelix.gunrider";
    public const string aplicationFacebookPage = "https://www.facebook.com/QUALELIX";
    public const string aplicationFacebookImagePost = "http://www.studio.example/public/mobile-games/gun-rider/images/icon.png";
    public const string aplicationTwitterPage = "https://mobile.twitter.com/qualelix";
    public const string aplicationTweetURL = "https://twitter.com/intent/tweet?text=I%20just%20played%20%23GunRider%20and%20it%27s%20awesome.%20Check%20it%20out%3A%20&url=https://play.google.com/store/apps/details?id=com.qualelix.gunrider";
    public const string moreGamesURL = "https://play.google.com/store/apps/details?id=com.qualelix.gunrider";

    /// <summary>
    /// cloudSave through showVideo are read once, in Instantiate. showTitleScreen is read each time
    /// the video stage ends, and cleanStart whenever local data is loaded.
    /// </summary>
    public bool onScreenDebug;
    public bool cloudSave;
    public bool multilanguage;
    public bool ads;
    public bool showLogo;
    public bool showVideo;
    public bool showTitleScreen;
    public bool cleanStart;

    /// <summary>
    /// Filled through the Set methods. The cloud save, ads, logo and video references stay null
    /// unless their flag was on during Instantiate.
    /// </summary>
    ISave<SavedProperties> saveManger;
    ICloudSave<SavedProperties> cloudSaveManager;
    IMultilanguage textManager;
    IAds advertisementManager;
    ILogo logoManager;
    IVideo videoManager;
    ILoader assetsLoader;
    ITweenAnimation tweenAnimationManager;
    IInput inputManager;
    ISound soundManager;
    IAchievements achievementManager;
    GameStatus gameStatus;
    Canvas canvas;
    ICursor cursorManager;

    /// <summary>
    /// Copies of the inspector flags taken by SetGameManagerProperties. StartGameManager and Update
    /// read these for the optional services.
    /// </summary>
    bool useCloudSave;
    bool useMultilanguage;
    bool useAds;
    bool useLogo;
    bool useVideo;

    /// <summary>
    /// Stage flags of the startup chain. Each is set by a completion handler or by a skipped stage,
    /// and Update clears it as soon as it acts on it, so each stage runs once.
    /// </summary>
    bool adClosed;
    bool logoClosed;
    bool videoClosed;

    /// <summary>
    /// Static state shared across classes. mainSoundHolder is found under this object during
    /// Instantiate, and the loading animation passes it to the sound manager.
    /// </summary>
    public static GameObject mainSoundHolder;
    AudioClip menuSound;
    AudioClip inGameSound;
    public static bool mainSoundOnScene;
    public static GameManager Instance;
    public static bool loginForAchievements;
    public static bool noPreloaderAds;
    public static string url;

    /// <summary>
    /// Used by the loading animation whenever a caller passes LoadingDirection.Default.
    /// </summary>
    internal LoadingDirection defaultDirection = LoadingDirection.TopToBottom;

    /// <summary>
    /// The first instance claims the static Instance and initializes. Any later copy is destroyed
    /// at once, so only one manager survives scene loads.
    /// </summary>
    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            Instantiate();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    void Instantiate()
    {
        // Keeps this object and everything parented or added to it (sound holder, event system,
        // ads object, components) alive across scene loads.
        DontDestroyOnLoad(gameObject);
        mainSoundOnScene = false;
        loginForAchievements = false;
        noPreloaderAds = true;
        try
        {
            url = Application.absoluteURL.Split(new char[] { '/' })[2].Replace("www.", string.Empty);
        }
        catch
        {
            url = Application.absoluteURL;
        }

        DebugMessages.printToScreen = onScreenDebug;
        if (onScreenDebug)
            gameObject.AddComponent<DebugMessages>();

        // Must run before StartGameManager, whose checks and branches read the use* copies set
        // here.
        SetGameManagerProperties(cloudSave, multilanguage, ads, showLogo, showVideo);

        if (cloudSave)
            SetCloudSaveManager(new CloudSaveManager());
        if (multilanguage)
            SetTextManager(new TextManager());
        if (ads)
        {
            // The ads prefab is loaded from Resources and parented under this object so it
            // persists with it. Its AdvertisementManager component becomes the IAds service.
            GameObject adsObject = Object.Instantiate(Resources.Load<GameObject>("AdvertisementManager")) as GameObject;
            adsObject.name = "AdvertisementManager";
            adsObject.transform.SetParent(transform);
            SetAdsManager(adsObject.GetComponent<AdvertisementManager>());
        }
        if (showLogo)
            SetLogoManger(gameObject.AddComponent<LogoManager>());
        if (showVideo)
            SetVideoManager(gameObject.AddComponent<VideoManager>());

        // Passing false keeps the prefab's local layout relative to this object instead of its
        // world position.
        GameObject eventSystem = Object.Instantiate(Resources.Load<GameObject>("Screens/EventSystem")) as GameObject;
        eventSystem.name = "EventSystem";
        eventSystem.transform.SetParent(transform, false);

        // These services are created whatever the flags say, and StartGameManager below depends on
        // saveManger, assetsLoader, soundManager and gameStatus already being set.
        SetSaveManager(new SaveManager());
        SetAssetLoader(gameObject.AddComponent<AssetsLoaderManager>());
        SetTweenAnimation(new TweenManager());
        SetInputManager(gameObject.AddComponent<InputManager>());
        SetTextManager(new TextManager());
        SetSoundManager(gameObject.AddComponent<SoundManager>());
        SetAchievementManager(gameObject.AddComponent<AchievementsManager>());
        SetGameStatus(new GameStatus());
        SetCanvas(GameObject.Find("Canvas").transform);
        SetCursorManager(gameObject.AddComponent<CursorManager>());

        // Expects a child named MainSoundHolder on this object.
        mainSoundHolder = transform.FindChild("MainSoundHolder").gameObject;
        SetMainSound();
        SetInGameSound();
        // Runs only after every service above is set, since it loads data into gameStatus and
        // initializes the sound manager. The text manager reads its XML after that.
        StartGameManager();
        textManager.WaitAndInitialize();
        textManager.ReadXML("GameTextXML");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // While the app is paused the system sleep timeout applies. On resume the screen is kept
        // awake.
        if (pauseStatus)
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        else
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void OnDisable()
    {
        // Only the live singleton unhooks. A null service, such as cloud save when it was never
        // created, throws inside the try, and the catch absorbs it. The removals after that point
        // in the block are not reached.
        if (Instance != this)
            return;
        try
        {
            saveManger.onLoadingDone -= LocalLoadingIsDone;
            cloudSaveManager.onCloudLoadingDone -= CloudLoadingIsDone;
            advertisementManager.onFullScreenAdClosed -= FullScreenAdIsClosed;
            logoManager.onLogoAnimationComplete -= LogoAnimationIsComplete;
            videoManager.onVideoComplete -= VideoIsComplete;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Rebinds the canvas after a scene load. If the new scene has no object named Canvas, the old
    /// reference is kept and a message is logged.
    /// </summary>
    public void ReinitializeEveryScene()
    {
        SetCanvas(GameObject.Find("Canvas"));
    }

    public void SetGameManagerProperties(bool _useCloudSave, bool _useMultilanguage, bool _useAds, bool _useLogo, bool _useVideo)
    {
        useCloudSave = _useCloudSave;
        useMultilanguage = _useMultilanguage;
        useAds = _useAds;
        useLogo = _useLogo;
        useVideo = _useVideo;
    }

    public void SetMainSound()
    {
        // The as cast yields null when the clip is missing. GetMainSound and GetInGameSound then
        // log it.
        menuSound = Resources.Load("Sounds/Music_MainMenu") as AudioClip;
    }

    public void SetInGameSound()
    {
        inGameSound = Resources.Load("Sounds/Music_InGame") as AudioClip;
    }

    public AudioClip GetMainSound()
    {
        // Like the other getters, it logs a null value but still returns it, so callers must
        // handle null.
        if (menuSound == null)
            Debug.Log(this + "menuSound is null");
        return menuSound;
    }

    public AudioClip GetInGameSound()
    {
        if (inGameSound == null)
            Debug.Log(this + "inGameSound is null");
        return inGameSound;
    }

    public void SetSaveManager(ISave<SavedProperties> _saveManager)
    {
        saveManger = _saveManager;
    }

    public ISave<SavedProperties> GetSaveManager()
    {
        return saveManger;
    }

    public void SetAssetLoader(ILoader _assetLoader)
    {
        assetsLoader = _assetLoader;
    }

    public ILoader GetAssetLoader()
    {
        if (assetsLoader == null)
            Debug.Log(this + "assetsLoader is null");
        return assetsLoader;
    }

    public void SetTweenAnimation(ITweenAnimation _tweenAnimation)
    {
        tweenAnimationManager = _tweenAnimation;
    }

    public ITweenAnimation GetTweenAnimationManager()
    {
        if (tweenAnimationManager == null)
            Debug.Log(this + "tweenAnimationManager is null");
        return tweenAnimationManager;
    }

    public void SetCloudSaveManager(ICloudSave<SavedProperties> _saveManager)
    {
        cloudSaveManager = _saveManager;
    }

    public ICloudSave<SavedProperties> GetCloudSaveManager()
    {
        if (cloudSaveManager == null)
            Debug.Log(this + "cloudSaveManager is null");
        return cloudSaveManager;
    }

    public void SetTextManager(IMultilanguage _textManager)
    {
        textManager = _textManager;
    }

    public IMultilanguage GetTextmanager()
    {
        if (textManager == null)
            Debug.Log(this + "textManager is null");
        return textManager;
    }

    public void SetAdsManager(IAds _adsManager)
    {
        advertisementManager = _adsManager;
    }

    public IAds GetAdsManager()
    {
        if (advertisementManager == null)
            Debug.Log(this + "advertisementManager is null");
        return advertisementManager;
    }

    public void SetLogoManger(ILogo _logoManager)
    {
        logoManager = _logoManager;
    }

    public ILogo GetLogoManager()
    {
        if (logoManager == null)
            Debug.Log(this + "logoManager is null");
        return logoManager;
    }

    public void SetVideoManager(IVideo _videoManager)
    {
        videoManager = _videoManager;
    }

    public IVideo GetVideoManager()
    {
        if (videoManager == null)
            Debug.Log(this + "videoManager is null");
        return videoManager;
    }

    public void SetInputManager(IInput _inputManager)
    {
        inputManager = _inputManager;
    }

    public IInput GetInputManager()
    {
        if (inputManager == null)
            Debug.Log(this + "inputManager is null");
        return inputManager;
    }

    public void SetSoundManager(ISound _soundManager)
    {
        soundManager = _soundManager;
    }

    public ISound GetSoundManager()
    {
        if (soundManager == null)
            Debug.Log(this + "soundManager is null");
        return soundManager;
    }

    public void SetAchievementManager(IAchievements _achievementManager)
    {
        achievementManager = _achievementManager;
    }

    public IAchievements GetAchievementManager()
    {
        if (achievementManager == null)
            Debug.Log(this + "achievementManager is null");
        return achievementManager;
    }

    public void SetGameStatus(GameStatus _gameStatus)
    {
        gameStatus = _gameStatus;
    }

    public GameStatus GetGameStatus()
    {
        if (gameStatus == null)
            Debug.Log(this + "gameStatus is null");
        return gameStatus;
    }

    public void SetCursorManager(ICursor _cursorManager)
    {
        cursorManager = _cursorManager;
    }

    public ICursor GetCursorManager()
    {
        if (cursorManager == null)
            Debug.Log(this + "cursorManager is null");
        return cursorManager;
    }

    public void SetCanvas(Transform _canvas)
    {
        // On null only a message is logged and the previous canvas stays. Otherwise the Canvas
        // component is read, which is null if the object has none.
        if (_canvas == null)
            Debug.Log(this + "canvas is null");
        else
            canvas = _canvas.GetComponent<Canvas>();
    }

    public void SetCanvas(GameObject _canvas)
    {
        if (_canvas == null)
            Debug.Log(this + "canvas is null");
        else
            canvas = _canvas.GetComponent<Canvas>();
    }

    public Canvas GetCanvas()
    {
        return canvas;
    }

    public void StartGameManager()
    {
        // These checks only log errors and carry on, so a missing required service shows up later
        // as a null reference.
        if (saveManger == null)
            Debug.LogError(this + " A valid implementation of ISave has not been set. \nPlease use SetGameManagerProperties to set one");
        if (assetsLoader == null)
            Debug.LogError(this + " A valid implementation of ILoader has not been set. \nPlease use SetGameManagerProperties to set one");
        if (useCloudSave && cloudSaveManager == null)
            Debug.LogError(this + " A valid implementation of IcloudSave has not been set. \nPlease use SetCloudSaveManager(ICloudSave<int> _saveManager) to set one");
        if (useMultilanguage && textManager == null)
            Debug.LogError(this + " A valid implementation of IMultilanguage has not been set. \nPlease use SetTextManager(IMultilanguage _textManager) to set one");
        if (useAds && advertisementManager == null)
            Debug.LogError(this + " A valid implementation of IAds has not been set. \nPlease use SetAdsManager(IAds _adsManager) to set one");
        if (useLogo && logoManager == null)
            Debug.LogError(this + " A valid implementation of ILogo has not been set. \nPlease use SetLogoManger(ILogo _logoManager) to set one");
        if (useVideo && videoManager == null)
            Debug.LogError(this + " A valid implementation of IVideo has not been set. \nPlease use SetVideoManager(IVideo _videoManager) to set one");

        try
        {
            // Child 0 is expected to be the loading canvas. It is activated and passed, together
            // with the GUICamera child, to CameraManager. If either is missing, an exception is
            // thrown and logged, and startup continues.
            transform.GetChild(0).gameObject.SetActive(true);
            CameraManager.InitiateAllCameras(transform.GetChild(0).GetComponent<Canvas>(), transform.FindChild("GUICamera").gameObject);
        }
        catch
        {
            Debug.LogError("There is no 'LoadingCanvas' in the scene");
        }

        // Cloud loading falls back to local loading through CloudLoadingIsDone when its result is
        // not SUCCESS.
        if (useCloudSave)
            LoadCloudData();
        else
            LoadLocalData();

        soundManager.InitializeSoundManager(1f, 1f);

        // Reads the language from gameStatus, so it must follow the load step above.
        if (useMultilanguage)
            SetCurrentLanguage();

        InstantiateGamePlugins();
        // Invoke calls the method by name after 0.1 s, so renaming StartFromAnotherScene breaks
        // this call without a compile error.
        Invoke("StartFromAnotherScene", 0.1f);

        // With ads on, the chain starts when the full-screen ad closes. With ads off, adClosed is
        // set here and the next Update starts the logo stage.
        if (useAds)
        {
            AdmobAdAgent.OnReceiveAd += OnReceiveAd;
            ShowFullScreenAd(AdsSettings.bannerPreloader, 10f);
        }
        else
            adClosed = true;
    }

    void OnReceiveAd()
    {
        // One-shot handler: it removes itself after the first ad notification.
        Debug.Log("ad");
        AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
    }

    /// <summary>
    /// With ads, logo and video all off, a single frame sees adClosed and sets logoClosed, then
    /// sees logoClosed and sets videoClosed, then sees videoClosed. The title screen is therefore
    /// scheduled in that same frame. When a stage is on, its flag is set later by the stage's
    /// completion handler instead.
    /// </summary>
    void Update()
    {
        if (adClosed)
        {
            adClosed = false;
            if (useLogo)
                ShowDeveloperLogo();
            else
                logoClosed = true;
        }
        if (logoClosed)
        {
            logoClosed = false;
            if (useVideo)
                ShowIntroVideo();
            else
                videoClosed = true;
        }
        if (videoClosed)
        {
            videoClosed = false;
            // If showTitleScreen is off, the chain ends here and this class loads no scene.
            if (showTitleScreen)
            {
                DebugMessages.Write("Show Title Screen");
                Debug.Log("ce dzo ii aci??!?!");
                Invoke("WaitAndChangeToTitlesScreen", 0.2f);
            }
        }
    }

    void WaitAndChangeToTitlesScreen()
    {
        // LoadingDirection.Default makes the loading animation use defaultDirection, which is
        // TopToBottom unless changed.
        assetsLoader.LoadNewScene(SceneNames.TitleScreen, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
    }

    void StartFromAnotherScene()
    {
        assetsLoader.TriggerInterfaceWasLoadedEvent(ScreenNames.TitleScreen);
    }

    void ShowIntroVideo()
    {
        // The handler is attached before the video is shown, so a completion raised during
        // ShowVideo is still caught.
        videoManager.onVideoComplete += VideoIsComplete;
        videoManager.ShowVideo();
    }

    void ShowDeveloperLogo()
    {
        logoManager.onLogoAnimationComplete += LogoAnimationIsComplete;
        logoManager.ShowLogo();
    }

    void InstantiateGamePlugins()
    {
    }

    void ShowFullScreenAd(string id, float time)
    {
        // The handler is attached before showing, so the close event cannot be missed. The 10f
        // time goes to the ads service as is.
        advertisementManager.onFullScreenAdClosed += FullScreenAdIsClosed;
        advertisementManager.ShowFullScreenAd(id, time);
    }

    void SetCurrentLanguage()
    {
        textManager.SetCurrentLanguage(gameStatus.savedProperties.lang);
    }

    void LoadCloudData()
    {
        cloudSaveManager.onCloudLoadingDone += CloudLoadingIsDone;
        cloudSaveManager.CloudLoad();
    }

    void LoadLocalData()
    {
        // Subscribes before loading because a stored save is deserialized inside Load, which
        // raises onLoadingDone there. With no stored save, no event is raised and the handler
        // stays attached.
        saveManger.onLoadingDone += LocalLoadingIsDone;
        if (!cleanStart)
        {
            gameStatus.LoadGameStatus(saveManger.Load());
        }
        else
        {
            // DeleteAll clears every PlayerPrefs key, not only the save, and a default
            // SavedProperties is loaded instead.
            PlayerPrefs.DeleteAll();
            gameStatus.LoadGameStatus(new SavedProperties());
        }
    }

    void VideoIsComplete()
    {
        DebugMessages.Write("Video closed event received ");
        // Flags the next stage for Update, then unhooks and destroys the video. Afterwards
        // GetVideoManager returns null and logs.
        videoClosed = true;
        videoManager.onVideoComplete -= VideoIsComplete;
        videoManager.DestroyVideo();
        videoManager = null;
    }

    void LogoAnimationIsComplete()
    {
        DebugMessages.Write("Logo closed event received ");
        // Same pattern as VideoIsComplete: flag the stage, unhook, destroy, and drop the
        // reference.
        logoClosed = true;
        logoManager.onLogoAnimationComplete -= LogoAnimationIsComplete;
        logoManager.DestroyLogo();
        logoManager = null;
    }

    void FullScreenAdIsClosed()
    {
        advertisementManager.onFullScreenAdClosed -= FullScreenAdIsClosed;
        adClosed = true;
    }

    void LanguageSetIsDone(LanguageMessages error)
    {
        DebugMessages.Write("Language set event received ->" + error);
    }

    void CloudLoadingIsDone(LoadMessages error)
    {
        // Removes itself first so a repeated event is ignored. Any result other than SUCCESS falls
        // back to local data.
        cloudSaveManager.onCloudLoadingDone -= CloudLoadingIsDone;
        DebugMessages.Write("cloud load event received-> " + error);
        if (error != LoadMessages.SUCCESS)
            LoadLocalData();
    }

    void LocalLoadingIsDone(LoadMessages error)
    {
        // Only unhooks. The load result is not inspected.
        saveManger.onLoadingDone -= LocalLoadingIsDone;
    }
}
