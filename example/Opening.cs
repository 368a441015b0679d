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

    /// <summary>
    /// Registers the scenes and prefabs; the host then opens FirstScene. The inspector, if given,
    /// changes GameManager's switches before it wakes.
    /// </summary>
    public static void Register(System.Action<GameManager> inspector = null)
    {
        EngineHost.RegisterPrefab("Screens/EventSystem", root => root.AddComponent<EventSystem>());
        EngineHost.RegisterPrefab("Loading/LoadingPrefab", root => root.AddComponent<Image>());
        EngineHost.RegisterScene(FirstScene, () => LayOutFirstScene(inspector));
        EngineHost.RegisterScene(SceneNames.TitleScreen.ToString(), LayOutTitleScreen);
    }

    static void LayOutFirstScene(System.Action<GameManager> inspector)
    {
        // GameManager looks the canvas up while it wakes, so it comes first.
        GameObject canvas = NewCanvas();

        GameObject hub = new GameObject("ScriptsHolder");
        GameManager manager = hub.AddComponent<GameManager>();
        // Ads, logo, video and showTitleScreen stay off: the splash screen leads to the title.
        manager.multilanguage = true;
        if (inspector != null)
            inspector(manager);
        Child(hub, "LoadingCanvas").AddComponent<Canvas>();
        Child(hub, "GUICamera").AddComponent<Camera>();
        Child(hub, "MainSoundHolder").AddComponent<AudioSource>();

        GameObject splash = Child(canvas, "SplashScreen");
        splash.AddComponent<CanvasGroup>();
        splash.AddComponent<Animator>();
        splash.AddComponent<SplashScreen>();
    }

    /// <summary>A scene holding the scene's canvas and one screen of the given type.</summary>
    public static T LayOutScreen<T>(string name) where T : GenericInterfaceController
    {
        GameObject screen = Child(NewCanvas(), name);
        screen.AddComponent<CanvasGroup>();
        return screen.AddComponent<T>();
    }

    static void LayOutTitleScreen()
    {
        TitleScreenController title = LayOutScreen<TitleScreenController>("TitleScreen");
        GameObject screen = title.gameObject;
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
