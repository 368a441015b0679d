/*
 * Tests the title screen and its popups through clicks and key presses in the engine host: the
 * links, the settings toggles and how they are saved, language stepping, the reset and exit
 * confirmations, and the story shown on first play. Each test reaches the title screen and then
 * registers its own popup prefabs or story and level select scenes, built with the fields their
 * scripts read. Saved state is read back with a new SaveManager. Some tests set
 * Application.systemLanguage or SystemInfo.operatingSystem first, and Dispose restores the
 * operating system string to the host's own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The title screen, its settings, reset and exit popups, and the story screen.
/// </summary>
public class MenuTests : EngineTest
{
    public override void Dispose()
    {
        // Puts back the operating system string that the language test changes, so later tests see
        // the host's value.
        SystemInfo.operatingSystem = Environment.OSVersion.ToString();
        base.Dispose();
    }

    [Fact]
    public void TitleScreenOpensLinksAndPopupsAndKeepsTheMusicSilentWhenOff()
    {
        // Saved before the title screen starts, so the game starts with music off.
        new SaveManager().Save(new SavedProperties { musicOn = false });
        ReachTitleScreen();
        RegisterPopups();

        // The menu music is put on the hub once, and stays silent.
        AudioSource music = GameManager.mainSoundHolder.GetComponent<AudioSource>();
        Assert.True(GameManager.mainSoundOnScene);
        Assert.Equal("Music_MainMenu", music.clip.name);
        Assert.False(music.isPlaying);
        Assert.Equal(0f, music.volume);

        Click(AllButtons.GooglePlayButton.ToString());
        Click(AllButtons.TwitterButton_TitleScreen.ToString());
        Click(AllButtons.FacebookButton_TitleScreen.ToString());
        // The market link goes through exactly one evaluated script, while Twitter and Facebook
        // open as URLs in click order.
        Assert.Contains(GameManager.aplicationMarketURL, Assert.Single(Application.EvaluatedScripts));
        Assert.Equal(new[] { GameManager.aplicationTwitterPage, GameManager.aplicationFacebookPage }, Application.OpenedURLs);

        Click(AllButtons.SettingsButton_TitleScreen.ToString());
        Assert.NotNull(GameObject.Find("Settings_Popup"));
        // Waits for the popup to slide in before its close button is clicked.
        EngineHost.RunFor(0.5f);
        Click(AllButtons.CloseButton_SettingsPopup.ToString());
        EngineHost.RunFor(0.5f);
        Assert.Null(GameObject.Find("Settings_Popup"));

        Click(AllButtons.BackButton_TitleScreen.ToString());
        Assert.NotNull(GameObject.Find("ExitConfirmation_Popup"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PlayShowsTheStoryOnlyTheFirstTime()
    {
        // With a German system language, the story and its button are in German.
        Application.systemLanguage = SystemLanguage.German;
        ReachTitleScreen();
        RegisterScenes();
        Click(AllButtons.PlayButton_TitleScreen.ToString());
        // The flag is saved as soon as Play is clicked, before the story screen appears.
        Assert.True(new SaveManager().Load().storyWasShowed);
        StoryController story = WaitForScreen<StoryController>();
        Assert.Equal("Weiter", story.continueLabel.text);
        Assert.StartsWith("Fahre deinen bewaffneten Truck", story.storyLabel.text);
        Click(AllButtons.ContinueButton_StoryScreen.ToString());
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "LevelSelect"));

        // A new process reading the same progress.
        EngineHost.Reset();
        // The prefs path is set again after the reset, so the second run reads what the first one
        // saved.
        PlayerPrefs.FilePath = prefsFile;
        ReachTitleScreen();
        RegisterScenes();
        Click(AllButtons.PlayButton_TitleScreen.ToString());
        // With the story flag read back, Play goes straight to LevelSelect.
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "LevelSelect"));
    }

    [Fact]
    public void SettingsToggleSaveAndRelabelAndTheResetRefreshesThem()
    {
        ReachTitleScreen();
        RegisterPopups();
        SettingsPopup settings = OpenSettings();
        // The labels run in popup order: quality, music, sound, language, reset, vibration.
        Assert.Equal(new[] { "Quality: high", "Music: on", "Sound: on", "Language EN", "Reset", "Vibration: off" }, Labels(settings));

        Click(AllButtons.SoundButton_SettingsPopup.ToString());
        Click(AllButtons.QualityButton_SettingsPopup.ToString());
        Click(AllButtons.VibrationButton_SettingsPopup.ToString());
        Click(AllButtons.MusicButton_SettingsPopup.ToString());
        // Each toggle is saved at once, and all four have flipped from their starting values.
        SavedProperties saved = new SaveManager().Load();
        Assert.False(saved.soundOn || saved.qualityHigh || saved.musicOn);
        Assert.True(saved.vibrationOn);
        Assert.Equal(new[] { "Quality: low", "Music: off", "Sound: off", "Language EN", "Reset", "Vibration: on" }, Labels(settings));

        // The music loop fades out and stops, then fades back in.
        AudioSource music = GameManager.mainSoundHolder.GetComponent<AudioSource>();
        // Half a second in, the music is fading out with a volume between 0 and 1; by 1.1 s it has
        // stopped.
        EngineHost.RunFor(0.5f);
        Assert.True(music.volume > 0f && music.volume < 1f);
        EngineHost.RunFor(0.6f);
        Assert.False(music.isPlaying);
        // Turning music back on restarts the loop at once, and it reaches full volume within 1.1
        // s.
        Click(AllButtons.MusicButton_SettingsPopup.ToString());
        Assert.True(music.isPlaying);
        EngineHost.RunFor(1.1f);
        Assert.Equal(1f, music.volume);
        Assert.True(new SaveManager().Load().musicOn);

        // The reset brings quality and vibration back to their defaults; the labels follow once
        // the confirmation has closed.
        Click(AllButtons.ResetButton_SettingsPopup.ToString());
        Assert.NotNull(GameObject.Find("ResetConfirmation_Popup"));
        EngineHost.RunFor(0.5f);
        Click(AllButtons.Yes_ResetPopup.ToString());
        Assert.Equal("Quality: low", settings.labels[0].text);
        EngineHost.RunFor(0.5f);
        // Sound stays off across the reset, while the other toggles show their defaults.
        Assert.Equal(new[] { "Quality: high", "Music: on", "Sound: off", "Language EN", "Reset", "Vibration: off" }, Labels(settings));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LanguageStepsWrapsToEnglishAndSkipsArabicOnAndroidApi14()
    {
        // A Russian system language sets the starting language, and a non-Android OS string leaves
        // Arabic in the list.
        Application.systemLanguage = SystemLanguage.Russian;
        SystemInfo.operatingSystem = "Linux 6.8.0";
        ReachTitleScreen();
        RegisterPopups();
        SettingsPopup settings = OpenSettings();

        // From Russian, three clicks go to Chinese, then Arabic, then wrap around to English.
        Assert.Equal(new[] { SuportedLanguages.ZH, SuportedLanguages.AR, SuportedLanguages.EN }, StepLanguage(3));

        // With an Android API 14 string, seven clicks from English go once around the list and
        // skip Arabic.
        SystemInfo.operatingSystem = "Android OS 4.0.4 / API-14 (IMM76D)";
        Assert.Equal(new[]
        {
            SuportedLanguages.DE, SuportedLanguages.ES, SuportedLanguages.FR, SuportedLanguages.IT,
            SuportedLanguages.RU, SuportedLanguages.ZH, SuportedLanguages.EN
        }, StepLanguage(7));
        // After the full cycle, both the label and the saved language are English again.
        Assert.Equal("Language EN", settings.labels[3].text);
        Assert.Equal(SuportedLanguages.EN, new SaveManager().Load().lang);
    }

    [Fact]
    public void ResetConfirmationWipesProgressButKeepsSoundMusicAndPurchase()
    {
        // Sound, music and the purchase flag are all off, to check that the reset keeps these
        // values.
        new SaveManager().Save(new SavedProperties
        {
            coins = 500, levelsDone = 7, storyWasShowed = true, soundOn = false, musicOn = false, hasBoughtSomething = false
        });
        // A PlayerPrefs key the game does not know about, which the reset deletes as well.
        PlayerPrefs.SetString("otherProgress", "1");
        ReachTitleScreen();
        RegisterPopups();
        OpenSettings();

        // No closes the confirmation and hands the clicks back to the settings.
        Click(AllButtons.ResetButton_SettingsPopup.ToString());
        EngineHost.RunFor(0.5f);
        Click(AllButtons.No_ResetPopup.ToString());
        EngineHost.RunFor(0.5f);
        Assert.Null(GameObject.Find("ResetConfirmation_Popup"));
        // No leaves the saved progress untouched.
        Assert.Equal(500, new SaveManager().Load().coins);

        Click(AllButtons.ResetButton_SettingsPopup.ToString());
        EngineHost.RunFor(0.5f);
        Click(AllButtons.Yes_ResetPopup.ToString());
        // Yes saves at once: counts and the story flag are cleared, while sound, music and the
        // purchase flag keep their values.
        SavedProperties saved = new SaveManager().Load();
        Assert.Equal(0, saved.coins);
        Assert.Equal(0, saved.levelsDone);
        Assert.False(saved.storyWasShowed);
        Assert.False(saved.soundOn || saved.musicOn || saved.hasBoughtSomething);
        Assert.False(PlayerPrefs.HasKey("otherProgress"));
        EngineHost.RunFor(0.5f);
        Assert.Null(GameObject.Find("ResetConfirmation_Popup"));

        // The settings popup answers its own close button again after the confirmation has closed.
        Click(AllButtons.CloseButton_SettingsPopup.ToString());
        EngineHost.RunFor(0.5f);
        Assert.Null(GameObject.Find("Settings_Popup"));
    }

    [Fact]
    public void BackKeyClosesTheExitPopupAndYesQuits()
    {
        ReachTitleScreen();
        RegisterPopups();

        // The first back press opens the exit popup; a second one, after it has slid in, closes it
        // without quitting.
        PressBack();
        GameObject popup = GameObject.Find("ExitConfirmation_Popup");
        Assert.NotNull(popup);
        EngineHost.RunFor(0.5f);
        PressBack();
        EngineHost.RunFor(0.5f);
        Assert.False(popup);
        Assert.False(Application.QuitRequested);

        // The title screen answers the back key again.
        PressBack();
        Assert.NotNull(GameObject.Find("ExitConfirmation_Popup"));
        EngineHost.RunFor(0.5f);
        Click(AllButtons.Yes_ExitPopup.ToString());
        Assert.True(Application.QuitRequested);
    }

    /// <summary>
    /// The story scene gets a screen with continue and story labels; LevelSelect is a bare canvas,
    /// enough to check the scene name.
    /// </summary>
    static void RegisterScenes()
    {
        EngineHost.RegisterScene(SceneNames.Story.ToString(), () =>
        {
            StoryController story = Opening.LayOutScreen<StoryController>("Story");
            story.continueLabel = Opening.Child(story.gameObject, "ContinueLabel").AddComponent<Text>();
            story.storyLabel = Opening.Child(story.gameObject, "StoryLabel").AddComponent<Text>();
        });
        EngineHost.RegisterScene(SceneNames.LevelSelect.ToString(), () => Opening.NewCanvas());
    }

    /// <summary>
    /// Each popup prefab, registered under Popups/ plus its name, gets a CanvasGroup, its script
    /// and the Text fields that script reads.
    /// </summary>
    static void RegisterPopups()
    {
        EngineHost.RegisterPrefab("Popups/" + PopupNames.Settings_Popup, root =>
        {
            root.AddComponent<CanvasGroup>();
            SettingsPopup popup = root.AddComponent<SettingsPopup>();
            // Six labels, in the order that Labels returns them and the tests compare them.
            popup.labels = new Text[6];
            for (int i = 0; i < popup.labels.Length; i++)
                popup.labels[i] = Opening.Child(root, "Label" + i).AddComponent<Text>();
        });
        EngineHost.RegisterPrefab("Popups/" + PopupNames.ResetConfirmation_Popup, root =>
        {
            root.AddComponent<CanvasGroup>();
            ResetConfirmationPopup popup = root.AddComponent<ResetConfirmationPopup>();
            popup.infoText = Opening.Child(root, "Info").AddComponent<Text>();
            popup.yesLabel = Opening.Child(root, "Yes").AddComponent<Text>();
            popup.noLabel = Opening.Child(root, "No").AddComponent<Text>();
        });
        EngineHost.RegisterPrefab("Popups/" + PopupNames.ExitConfirmation_Popup, root =>
        {
            root.AddComponent<CanvasGroup>();
            ExitConfirmationPopup popup = root.AddComponent<ExitConfirmationPopup>();
            popup.infoText = Opening.Child(root, "Info").AddComponent<Text>();
            popup.yesLabel = Opening.Child(root, "Yes").AddComponent<Text>();
            popup.noLabel = Opening.Child(root, "No").AddComponent<Text>();
        });
    }

    /// <summary>Clicks Settings on the title screen and waits until the popup has slid in.</summary>
    static SettingsPopup OpenSettings()
    {
        Click(AllButtons.SettingsButton_TitleScreen.ToString());
        EngineHost.RunFor(0.5f);
        return GameObject.Find("Settings_Popup").GetComponent<SettingsPopup>();
    }

    static string[] Labels(SettingsPopup settings)
    {
        // The label texts in order, for one comparison with an expected array.
        return Array.ConvertAll(settings.labels, label => label.text);
    }

    static SuportedLanguages[] StepLanguage(int clicks)
    {
        // Records the saved language after each click, so the path through the list can be
        // compared.
        SuportedLanguages[] steps = new SuportedLanguages[clicks];
        for (int i = 0; i < clicks; i++)
        {
            Click(AllButtons.LanguageButton_SettingsPopup.ToString());
            steps[i] = new SaveManager().Load().lang;
        }
        return steps;
    }

    /// <summary>The back key, held for one frame, as InputManager reads it.</summary>
    static void PressBack()
    {
        // Releasing the key and running another frame ends the press, so the next PressBack counts
        // as a new press.
        Input.SetKey(KeyCode.Escape, true);
        EngineHost.RunFrame();
        Input.SetKey(KeyCode.Escape, false);
        EngineHost.RunFrame();
    }
}
