using UnityEngine;

/// <summary>
/// Starts the game: opens the first scene, ends the splash animation after a moment, and runs
/// frames until the title screen has loaded and shows its labels.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Opening.Register();
        EngineHost.OpenScene(Opening.FirstScene);

        EngineHost.RunFor(1f);
        GameObject.Find("SplashScreen").GetComponent<Animator>().Play("Done");

        bool loaded = EngineHost.RunUntil(() =>
        {
            TitleScreenController title = Object.FindObjectOfType<TitleScreenController>();
            return title && AssetsLoaderManager.currentInterface == title && title.labels[0].text != string.Empty;
        });
        if (!loaded)
        {
            System.Console.WriteLine("The title screen did not load.");
            return 1;
        }

        TitleScreenController screen = Object.FindObjectOfType<TitleScreenController>();
        System.Console.WriteLine("Loaded level: " + Application.loadedLevelName);
        System.Console.WriteLine("Language: " + TextManager.currentLanguage);
        foreach (UnityEngine.UI.Text label in screen.labels)
            System.Console.WriteLine("Label " + label.name + ": " + label.text);
        return 0;
    }
}
