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
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        File.Delete(prefsFile);
    }

    /// <summary>Opens the first scene as the start does and runs frames until the hub is up.</summary>
    protected GameManager StartGame(bool showLogo = false, bool showVideo = false, bool ads = false)
    {
        Opening.Register(showLogo, showVideo, ads);
        EngineHost.OpenScene(Opening.FirstScene);
        EngineHost.RunFrame();
        return GameManager.Instance;
    }
}
