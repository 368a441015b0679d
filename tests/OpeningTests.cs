/*
 * Drives the game's opening through the EngineTest host. Each test starts the GameManager hub,
 * sometimes setting flags such as showLogo, showVideo or ads first. It then advances simulated
 * time with EngineHost.RunFrame and RunFor, presses GUI buttons by their labels, and checks which
 * screen components sit on the hub and which level is loaded. Together the tests cover language
 * detection and where it is stored, the logo, video and title chain, the ad request with its time
 * limit, the preloader path for players who have bought nothing, and ResizeView's delay before the
 * title screen.
 */
using UnityEngine;
using Xunit;

public class OpeningTests : EngineTest
{
    [Fact]
    public void StartReachesTheTitleScreenInTheDeviceLanguage()
    {
        // Set before the game starts so that German is the language detected. The assertions below
        // then find it in the game status, in the save written to PlayerPrefs and in the localized
        // button text.
        Application.systemLanguage = SystemLanguage.German;

        TitleScreenController title = ReachTitleScreen();

        Assert.Equal("TitleScreen", Application.loadedLevelName);
        Assert.Equal(SuportedLanguages.DE, GameManager.Instance.GetGameStatus().savedProperties.lang);
        Assert.Equal(SuportedLanguages.DE, new SaveManager().Load().lang);
        // labels[0] holds the play button's text, here in German.
        Assert.Equal("Spielen", title.labels[0].text);
        // The menu music loops on the hub's sound holder.
        AudioSource music = GameManager.mainSoundHolder.GetComponent<AudioSource>();
        Assert.Equal("Music_MainMenu", music.clip.name);
        Assert.True(music.isPlaying && music.loop);
    }

    [Fact]
    public void LogoThenVideoThenTitleScreen()
    {
        // The lambda sets the manager's flags before it starts, so these three flags decide which
        // opening screens run and in what order.
        StartGame(manager =>
        {
            manager.showLogo = true;
            manager.showVideo = true;
            manager.showTitleScreen = true;
        });
        GameObject hub = GameManager.Instance.gameObject;
        // One frame lets the hub add its first screen component, the LogoManager.
        EngineHost.RunFrame();
        Assert.NotNull(hub.GetComponent<LogoManager>());

        GUI.Press("Close Logo");
        // 0.2 s gives the logo time to remove itself and put a VideoManager on the same hub
        // object.
        EngineHost.RunFor(0.2f);
        Assert.Null(hub.GetComponent<LogoManager>());
        Assert.NotNull(hub.GetComponent<VideoManager>());

        GUI.Press("Skip Video");
        WaitForScreen<TitleScreenController>();
        Assert.Null(hub.GetComponent<VideoManager>());
        Assert.Equal("TitleScreen", Application.loadedLevelName);
    }

    [Fact]
    public void WithAdsTheOpeningAsksForAnAdAndShowsTheLogoAtItsTimeLimit()
    {
        // Registering the prefab lets the game create an AdvertisementManager when ads is on.
        EngineHost.RegisterPrefab("AdvertisementManager", root => root.AddComponent<AdvertisementManager>());
        int requests = 0;
        // Each failed interstitial is counted, and no ad ever fills, so the count equals the
        // number of ad requests made during startup.
        System.Action<string> failed = error => requests++;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += failed;
        StartGame(manager =>
        {
            manager.ads = true;
            manager.showLogo = true;
        });
        // Unsubscribed right after startup so that the static event stops counting.
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= failed;
        Assert.Equal(1, requests);
        LogoManager logo = GameManager.Instance.GetComponent<LogoManager>();

        // The ad never fills; the logo shows once its 10 s are up.
        EngineHost.RunFor(9.5f);
        // At 9.5 s the close press has no effect and the logo is still alive (Assert.True on a
        // Unity object checks that it is not destroyed). After 0.6 s more, 10.1 s in all, the same
        // press closes it.
        GUI.Press("Close Logo");
        EngineHost.RunFrame();
        Assert.True(logo);
        EngineHost.RunFor(0.6f);
        GUI.Press("Close Logo");
        EngineHost.RunFrame();
        Assert.False(logo);
    }

    [Fact]
    public void WithoutPurchaseThePreloaderShowsTheAdThenTheTitleScreen()
    {
        EngineHost.RegisterPrefab("AdvertisementManager", root => root.AddComponent<AdvertisementManager>());
        // Builds the preloader screen each time the game loads the "Preloader" scene.
        EngineHost.RegisterScene("Preloader", () => Opening.LayOutScreen<Preloader>("Preloader"));
        int signIns = 0;
        GoogleGPGSAgent.OnUserLoggedIn_Delegate signedIn = () => signIns++;
        GoogleGPGSAgent.OnUserLoggedIn += signedIn;
        StartGame(manager => manager.ads = true);
        // Forced after startup so that the preloader ad path is taken whatever the save held;
        // noPreloaderAds is cleared for the same reason.
        GameManager.Instance.GetGameStatus().savedProperties.hasBoughtSomething = false;
        GameManager.noPreloaderAds = false;
        EngineHost.RunFrame();
        // Playing the splash animator's "Done" state ends the splash so the game moves on to the
        // preloader.
        GameObject.Find("SplashScreen").GetComponent<Animator>().Play("Done");

        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Preloader"));
        // The ad never fills, so the preloader's time runs out and leads on to the title screen
        // and the sign-in.
        EngineHost.RunFor(9f);
        // After 9 s the preloader is still the loaded level because its time limit has not yet run
        // out.
        Assert.Equal("Preloader", Application.loadedLevelName);
        WaitForScreen<TitleScreenController>();
        // Unsubscribed only once the title screen is up, by which point the sign-in has fired
        // exactly once.
        GoogleGPGSAgent.OnUserLoggedIn -= signedIn;
        Assert.Equal(1, signIns);
    }

    [Fact]
    public void ResizeViewLoadsTheTitleScreenAfterSevenSeconds()
    {
        EngineHost.RegisterScene("Resize", () =>
        {
            // The Resize scene gets a main camera under a new canvas, and a "View" child that
            // holds a CanvasGroup and a MeshRenderer before ResizeView is added last.
            Opening.Child(Opening.NewCanvas(), "Camera").AddComponent<Camera>().tag = "MainCamera";
            GameObject view = Opening.Child(GameObject.Find("Canvas"), "View");
            view.AddComponent<CanvasGroup>();
            view.AddComponent<MeshRenderer>();
            view.AddComponent<ResizeView>();
        });
        StartGame();
        Application.LoadLevel("Resize");
        EngineHost.RunFor(6.9f);
        Assert.Equal("Resize", Application.loadedLevelName);
        // At 6.9 s no LoadingPrefab clone exists, so the transition has not started yet.
        Assert.Null(GameObject.Find("LoadingPrefab(Clone)"));

        // At 7 s the loader starts its transition to the title screen.
        EngineHost.RunFor(0.2f);
        Assert.NotNull(GameObject.Find("LoadingPrefab(Clone)"));
        WaitForScreen<TitleScreenController>();
    }
}
