/*
 * Drives the title screen controller through scene changes, screen loads and popups. Loading a new
 * scene makes the main canvas and the title screen ignore input and slides a loading panel in. The
 * asset loader's onInterfaceWasLoaded event then reports each new screen exactly once, after it is
 * laid out. A screen or popup that starts while the game status is null waits until it is set
 * again. An open popup receives the clicks, and closing it gives them back to the screen
 * underneath.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TransitionTests : EngineTest
{
    [Fact]
    public void GameSceneIsNamedAfterTheLevelAndItsScreenAnswersAfterTheTransition()
    {
        TitleScreenController title = ReachTitleScreen();
        // With currentLevel set to 23 below, the game scene that loads must be World_3_LVL_3, so
        // only that name is registered.
        EngineHost.RegisterScene("World_3_LVL_3", () =>
        {
            StoryController story = Opening.LayOutScreen<StoryController>("Story");
            story.continueLabel = Opening.Child(story.gameObject, "Continue").AddComponent<Text>();
            story.storyLabel = Opening.Child(story.gameObject, "Story").AddComponent<Text>();
        });
        List<ScreenNames> loaded = new List<ScreenNames>();
        // Collects every screen the loader reports, so the tests can check when each report
        // arrives and how many there are.
        GameManager.Instance.GetAssetLoader().onInterfaceWasLoaded += loaded.Add;
        GameManager.Instance.GetGameStatus().savedProperties.currentLevel = 23;

        title.LoadNewScene(SceneNames.Game, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());

        // Right after the call, both the main canvas and the title screen stop taking input while
        // the transition runs.
        Assert.False(GameManager.Instance.GetCanvas().GetComponent<CanvasGroup>().interactable);
        Assert.False(title.GetComponent<CanvasGroup>().interactable);
        Transform panel = GameObject.Find("LoadingPrefab(Clone)").transform;
        Assert.NotNull(GameManager.mainSoundHolder.transform.Find("WHOOSH Deep (stereo)"));
        // Top-to-bottom loading starts the panel 720 above, and it has moved to cover the screen
        // by the time the scene changes.
        Assert.Equal(720f, panel.localPosition.y);
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "World_3_LVL_3"));
        // The panel covers the screen while the scene changes.
        Assert.Equal(new Vector3(640f, 360f, 0f), panel.position);
        // No screen has been reported yet when the scene name changes; the report only arrives
        // once the story screen is in place.
        Assert.Empty(loaded);

        WaitForScreen<StoryController>();
        Assert.Single(loaded);
        // Continue on the story screen moves on to the LevelSelect scene.
        Click(AllButtons.ContinueButton_StoryScreen.ToString());
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "LevelSelect"));
    }

    [Fact]
    public void AScreenLoadedWithANewSceneIsReportedOnce()
    {
        TitleScreenController title = ReachTitleScreen();
        // The target scene contains only a canvas, and the title screen prefab gets the
        // CanvasGroup that the transition code works with.
        EngineHost.RegisterScene(SceneNames.LevelSelect.ToString(), () => Opening.NewCanvas());
        EngineHost.RegisterPrefab("Screens/TitleScreen", root => root.AddComponent<CanvasGroup>());
        List<ScreenNames> loaded = new List<ScreenNames>();
        GameManager.Instance.GetAssetLoader().onInterfaceWasLoaded += loaded.Add;

        title.LoadInterfaceInNewScene(SceneNames.LevelSelect, ScreenNames.TitleScreen, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
        // Both conditions matter: the scene must have changed and the loading panel must be gone
        // before the test counts the screen reports.
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "LevelSelect" && !GameObject.Find("LoadingPrefab(Clone)")));
        EngineHost.RunFor(0.5f);
        Assert.True(GameObject.Find("TitleScreen"));
        Assert.Equal(new[] { ScreenNames.TitleScreen }, loaded);
    }

    /// <summary>
    /// Registers an exit popup prefab whose info, yes and no texts are wired up, so the popup can
    /// fill its labels when it loads.
    /// </summary>
    static void RegisterExitPopup()
    {
        EngineHost.RegisterPrefab("Popups/ExitConfirmation_Popup", root =>
        {
            root.AddComponent<CanvasGroup>();
            ExitConfirmationPopup popup = root.AddComponent<ExitConfirmationPopup>();
            popup.infoText = Opening.Child(root, "Info").AddComponent<Text>();
            popup.yesLabel = Opening.Child(root, "Yes").AddComponent<Text>();
            popup.noLabel = Opening.Child(root, "No").AddComponent<Text>();
        });
    }

    [Fact]
    public void AScreenAndAPopupThatStartBeforeTheGameStatusWaitForIt()
    {
        TitleScreenController title = ReachTitleScreen();
        RegisterExitPopup();
        GameStatus status = GameManager.Instance.GetGameStatus();
        // Clearing the status before the popup and the screen start makes both of them wait, which
        // the next assertion shows.
        GameManager.Instance.SetGameStatus(null);
        title.LoadPopup(PopupNames.ExitConfirmation_Popup);
        StoryController story = Opening.LayOutScreen<StoryController>("Story");
        story.continueLabel = Opening.Child(story.gameObject, "Continue").AddComponent<Text>();
        story.storyLabel = Opening.Child(story.gameObject, "Story").AddComponent<Text>();
        EngineHost.RunFor(0.1f);
        Assert.NotSame(story, AssetsLoaderManager.currentInterface);

        // Once the status is back, the waiting screen becomes current and the popup settles at the
        // origin with its text filled in.
        GameManager.Instance.SetGameStatus(status);
        EngineHost.RunFor(0.5f);
        Assert.Empty(EngineHost.Exceptions);
        Assert.Same(story, AssetsLoaderManager.currentInterface);
        Assert.Equal(Vector3.zero, GameObject.Find("ExitConfirmation_Popup").transform.localPosition);
        Assert.Equal("Do you want to quit the game?", GameObject.Find("ExitConfirmation_Popup").GetComponent<ExitConfirmationPopup>().infoText.text);
    }

    [Fact]
    public void PopupTakesTheClicksAndClosingHandsThemBack()
    {
        TitleScreenController title = ReachTitleScreen();
        RegisterExitPopup();

        title.LoadPopup(PopupNames.ExitConfirmation_Popup);
        GameObject popup = GameObject.Find("ExitConfirmation_Popup");
        // The popup is placed under the game's main canvas.
        Assert.Same(GameManager.Instance.GetCanvas().transform, popup.transform.parent);
        EngineHost.RunFor(0.5f);
        Assert.Equal(Vector3.zero, popup.transform.localPosition);
        Assert.Equal("Do you want to quit the game?", popup.GetComponent<ExitConfirmationPopup>().infoText.text);

        // The screen under the popup does not answer; the popup does.
        Click(AllButtons.PlayButton_TitleScreen.ToString());
        // No closes the popup; the Play click before it must have had no effect.
        Click(AllButtons.No_ExitPopup.ToString());
        EngineHost.RunFor(0.5f);
        Assert.False(popup);
        // Still on the title scene and not loading, which confirms that the earlier Play click was
        // ignored.
        Assert.Equal("TitleScreen", Application.loadedLevelName);
        Assert.False(AssetsLoaderManager.isLoading);

        // With the popup gone, the same button now starts a load.
        Click(AllButtons.PlayButton_TitleScreen.ToString());
        Assert.True(AssetsLoaderManager.isLoading);
    }
}
