using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part for the opening: the first scene as the game has it, the prefabs that the
/// opening loads, and the title screen's scene. Scenes and prefabs are engine data; this lays out
/// only the objects that the scripts look up.
/// </summary>
public static class Opening
{
    public const string FirstScene = "SplashScreen";

    /// <summary>Registers the scenes and prefabs; the host then opens FirstScene.</summary>
    public static void Register(bool showLogo = false, bool showVideo = false, bool ads = false)
    {
        EngineHost.RegisterPrefab("Screens/EventSystem", root => root.AddComponent<EventSystem>());
        EngineHost.RegisterPrefab("Loading/LoadingPrefab", root => root.AddComponent<Image>());
        EngineHost.RegisterScene(FirstScene, () => LayOutFirstScene(showLogo, showVideo, ads));
        EngineHost.RegisterScene(SceneNames.TitleScreen.ToString(), LayOutTitleScreen);
    }

    static void LayOutFirstScene(bool showLogo, bool showVideo, bool ads)
    {
        // GameManager looks the canvas up while it wakes, so it comes first.
        GameObject canvas = NewCanvas();

        GameObject hub = new GameObject("ScriptsHolder");
        GameManager manager = hub.AddComponent<GameManager>();
        manager.multilanguage = true;
        manager.ads = ads;
        manager.showLogo = showLogo;
        manager.showVideo = showVideo;
        manager.showTitleScreen = false;
        Child(hub, "LoadingCanvas").AddComponent<Canvas>();
        Child(hub, "GUICamera").AddComponent<Camera>();
        Child(hub, "MainSoundHolder").AddComponent<AudioSource>();

        GameObject splash = Child(canvas, "SplashScreen");
        splash.AddComponent<CanvasGroup>();
        splash.AddComponent<Animator>();
        splash.AddComponent<SplashScreen>();
    }

    static void LayOutTitleScreen()
    {
        GameObject screen = Child(NewCanvas(), "TitleScreen");
        screen.AddComponent<CanvasGroup>();
        TitleScreenController title = screen.AddComponent<TitleScreenController>();
        title.labels = new[] { Child(screen, "PlayLabel").AddComponent<Text>(), Child(screen, "MoreGamesLabel").AddComponent<Text>() };
    }

    public static GameObject NewCanvas()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasGroup>();
        return canvas;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
