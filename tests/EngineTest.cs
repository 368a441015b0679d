using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts from an empty world and its own PlayerPrefs file; the game keeps static state,
/// so tests run one at a time.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    protected EngineTest()
    {
        EngineHost.Reset();
        PlayerPrefs.FilePath = prefsFile;
        Application.systemLanguage = SystemLanguage.English;
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        File.Delete(prefsFile);
    }

    /// <summary>Opens the first scene as the start does and runs a frame, so the hub is up.</summary>
    protected GameManager StartGame(Action<GameManager> inspector = null)
    {
        Opening.Register(inspector);
        EngineHost.OpenScene(Opening.FirstScene);
        EngineHost.RunFrame();
        return GameManager.Instance;
    }

    /// <summary>Runs frames until the screen of type T is the loader's current one and answers clicks.</summary>
    protected static T WaitForScreen<T>() where T : GenericInterfaceController
    {
        Assert(EngineHost.RunUntil(() =>
        {
            T screen = UnityEngine.Object.FindObjectOfType<T>();
            return screen && AssetsLoaderManager.currentInterface == screen && !GameObject.Find("LoadingPrefab(Clone)");
        }), typeof(T).Name + " did not load");
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>Starts the game and lets the splash end, as the start does, up to the title screen.</summary>
    protected TitleScreenController ReachTitleScreen()
    {
        StartGame();
        EngineHost.RunFor(0.5f);
        GameObject.Find("SplashScreen").GetComponent<Animator>().Play("Done");
        return WaitForScreen<TitleScreenController>();
    }

    /// <summary>Clicks a button as ButtonsEventTriggers reports it: a down event with its object.</summary>
    protected static void Click(string buttonName)
    {
        GameObject button = new GameObject(buttonName);
        GameManager.Instance.GetInputManager().TriggerButtonDownEvent(button);
        UnityEngine.Object.Destroy(button);
        EngineHost.RunFrame();
    }

    static void Assert(bool condition, string message)
    {
        if (!condition)
            throw new Xunit.Sdk.XunitException(message);
    }
}
