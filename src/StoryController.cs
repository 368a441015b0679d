/*
 * The story screen localizes its continue and story labels on start, and its continue button loads
 * level select.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryController : GenericInterfaceController {
    public Text continueLabel, storyLabel;

    public override void Start() {
        base.Start();
        // The story text comes from the instructions key.
        IMultilanguage textmanager = GameManager.Instance.GetTextmanager();
        continueLabel.text = textmanager.GetText("continue");
        storyLabel.text = textmanager.GetText("instructions");
    }

    public override void PerformClickActions(GameObject button) {
        if (button.name == AllButtons.ContinueButton_StoryScreen.ToString()) {
            LoadNewScene(SceneNames.LevelSelect, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
        }
    }
}
