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
        EngineHost.RegisterScene("World_3_LVL_3", () =>
        {
            StoryController story = Opening.LayOutScreen<StoryController>("Story");
            story.continueLabel = Opening.Child(story.gameObject, "Continue").AddComponent<Text>();
            story.storyLabel = Opening.Child(story.gameObject, "Story").AddComponent<Text>();
        });
        List<ScreenNames> loaded = new List<ScreenNames>();
        GameManager.Instance.GetAssetLoader().onInterfaceWasLoaded += loaded.Add;
        GameManager.Instance.GetGameStatus().savedProperties.currentLevel = 23;

        title.LoadNewScene(SceneNames.Game, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());

        Assert.False(GameManager.Instance.GetCanvas().GetComponent<CanvasGroup>().interactable);
        Assert.False(title.GetComponent<CanvasGroup>().interactable);
        Transform panel = GameObject.Find("LoadingPrefab(Clone)").transform;
        Assert.NotNull(GameManager.mainSoundHolder.transform.Find("WHOOSH Deep (stereo)"));
        Assert.Equal(720f, panel.localPosition.y);
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "World_3_LVL_3"));
        // The panel covers the screen while the scene changes.
        Assert.Equal(new Vector3(640f, 360f, 0f), panel.position);
        Assert.Empty(loaded);

        WaitForScreen<StoryController>();
        Assert.Single(loaded);
        Click(AllButtons.ContinueButton_StoryScreen.ToString());
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "LevelSelect"));
    }

    [Fact]
    public void PopupTakesTheClicksAndClosingHandsThemBack()
    {
        TitleScreenController title = ReachTitleScreen();
        EngineHost.RegisterPrefab("Popups/ExitConfirmation_Popup", root =>
        {
            root.AddComponent<CanvasGroup>();
            ExitConfirmationPopup popup = root.AddComponent<ExitConfirmationPopup>();
            popup.infoText = Opening.Child(root, "Info").AddComponent<Text>();
            popup.yesLabel = Opening.Child(root, "Yes").AddComponent<Text>();
            popup.noLabel = Opening.Child(root, "No").AddComponent<Text>();
        });

        title.LoadPopup(PopupNames.ExitConfirmation_Popup);
        GameObject popup = GameObject.Find("ExitConfirmation_Popup");
        Assert.Same(GameManager.Instance.GetCanvas().transform, popup.transform.parent);
        EngineHost.RunFor(0.5f);
        Assert.Equal(Vector3.zero, popup.transform.localPosition);
        Assert.Equal("Do you want to quit the game?", popup.GetComponent<ExitConfirmationPopup>().infoText.text);

        // The screen under the popup does not answer; the popup does.
        Click(AllButtons.PlayButton_TitleScreen.ToString());
        Click(AllButtons.No_ExitPopup.ToString());
        EngineHost.RunFor(0.5f);
        Assert.False(popup);
        Assert.Equal("TitleScreen", Application.loadedLevelName);
        Assert.False(AssetsLoaderManager.isLoading);

        Click(AllButtons.PlayButton_TitleScreen.ToString());
        Assert.True(AssetsLoaderManager.isLoading);
    }
}
