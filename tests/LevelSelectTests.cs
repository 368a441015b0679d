/*
 * Drives the level select screen, using the world and level layout that MenuScreenTest registers,
 * and checks what it shows and does for the saved progress. The first test writes star counts and
 * completed levels into the game's current progress before the screen opens. It then reads labels,
 * sprites and button states, and follows a level click to the Garage scene. The second test leaves
 * World 1 with 29 stars and walks the World 2 unlock through a refused and then a completed store
 * purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : MenuScreenTest
{
    /// <summary>
    /// Returns the Button of a level, with world and level both counted from 0, as a child of that
    /// world's level container; Level(screen, 1, 3) is the fourth level of World 2.
    /// </summary>
    static Button Level(LevelSelectController screen, int world, int level)
    {
        return screen.levels[world].GetChild(level).GetComponent<Button>();
    }

    [Fact]
    public void ShowsStarsAndOpenLevelsAndALevelClickLoadsTheGarage()
    {
        ReachTitleScreen();
        List<string> achievements = SignInForAchievements();
        // Saved is the object the running game reads its progress from, so these writes are what
        // the level select builds its buttons from.
        SavedProperties saved = Saved;
        saved.storyWasShowed = true;
        // Ten levels at 3 stars fill World 1 with 30 stars; indices 10 to 12 are World 2's first
        // three levels, giving 3 + 2 + 1 = 6.
        for (int i = 0; i < 10; i++)
            saved.starsOnEachLevel[i] = 3;
        saved.starsOnEachLevel[10] = 3;
        saved.starsOnEachLevel[11] = 2;
        saved.starsOnEachLevel[12] = 1;
        // Thirteen levels are done, all ten of World 1 and three of World 2, so World 2's fourth
        // level (index 13) is the next to play.
        saved.levelsDone = 13;
        saved.world2Unlocked = true;

        Click(AllButtons.PlayButton_TitleScreen.ToString());
        LevelSelectController screen = WaitForScreen<LevelSelectController>();

        // Each world button holds a Name label as child 0 and a Stars label as child 1.
        Assert.Equal(new[] { "World 1", "30", "World 2", "6", "World 3", "0" }, new[]
        {
            screen.worlds.GetChild(0).GetChild(0).GetComponent<Text>().text, screen.worlds.GetChild(0).GetChild(1).GetComponent<Text>().text,
            screen.worlds.GetChild(1).GetChild(0).GetComponent<Text>().text, screen.worlds.GetChild(1).GetChild(1).GetComponent<Text>().text,
            screen.worlds.GetChild(2).GetChild(0).GetComponent<Text>().text, screen.worlds.GetChild(2).GetChild(1).GetComponent<Text>().text,
        });
        // One world at 30 stars and eleven levels at three stars; not every world is full.
        Assert.Equal(new[] { "ACHIEVEMENT_ID_08", "ACHIEVEMENT_ID_07" }, achievements);

        // World2 has been unlocked above, so selecting it hides the locker; it also sets the
        // current car to 1 and shows only World 2's level container.
        Click("World2");
        Assert.Equal(1, saved.currentCar);
        Assert.True(screen.levels[1].gameObject.activeSelf);
        Assert.False(screen.levels[0].gameObject.activeSelf);
        Assert.Same(screen.worldNormalSprite, screen.worlds.GetChild(1).GetComponent<Image>().sprite);
        Assert.Same(screen.worldDisabledSprite, screen.worlds.GetChild(0).GetComponent<Image>().sprite);
        Assert.False(screen.locker.gameObject.activeSelf);
        // Stars of level 2 of world 2, and the levels: three done, the next highlighted, the rest closed.
        Transform second = screen.levels[1].GetChild(1);
        // Child 0 is the Number label and children 1 to 3 are Star1 to Star3; level 12 has 2
        // stars, so Star2 shows and Star3 stays hidden.
        Assert.Equal("2", second.GetChild(0).GetComponent<Text>().text);
        Assert.True(second.GetChild(2).gameObject.activeSelf);
        Assert.False(second.GetChild(3).gameObject.activeSelf);
        Assert.True(Level(screen, 1, 3).interactable);
        // highlighted is the shared sprite in every level's highlightedSprite, so only the next
        // level to play carries it as its image.
        Assert.Same(highlighted, Level(screen, 1, 3).image.sprite);
        Assert.False(Level(screen, 1, 4).interactable);
        Assert.Same(disabledLevel, Level(screen, 1, 4).spriteState.disabledSprite);

        // Level4 of World 2 is level 14 (10 + 4), counted from 1, unlike the 0-based
        // starsOnEachLevel indices.
        Click("Level4");
        Assert.Equal(14, saved.currentLevel);
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Garage"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AWorldWithTooFewStarsStaysLockedUntilItIsBought()
    {
        ReachTitleScreen();
        SavedProperties saved = Saved;
        // Nine levels at 3 stars and the tenth at 2 give World 1 29 stars, and world2Unlocked
        // stays false.
        for (int i = 0; i < 10; i++)
            saved.starsOnEachLevel[i] = 3;
        saved.starsOnEachLevel[9] = 2;
        saved.levelsDone = 10;
        // Opened through the scene loader rather than the Play button.
        LevelSelectController screen = Load<LevelSelectController>(SceneNames.LevelSelect);
        Assert.False(Level(screen, 1, 0).interactable);

        Click("World2");
        EngineHost.RunFrame();
        Assert.True(screen.locker.gameObject.activeSelf);
        Assert.Equal("Unlock 1.99 USD", screen.locker.buttonLabel.text);
        Assert.Equal("Unlock this world to keep playing.", screen.locker.infoText.text);

        // The store never takes the payment: the world stays locked.
        Assert.Equal("gunrider.world2", UnpaidPurchase(AllButtons.UnlockBtn_LevelSelect.ToString()));
        // A refused purchase changes neither the flag nor the screen, which is still loaded.
        Assert.False(saved.world2Unlocked);
        Assert.True(screen);

        // Completing the pending purchase sets the flag in the game's progress and in what a new
        // SaveManager loads.
        Unibiller.CompletePurchaseForTest("gunrider.world2");
        Assert.True(saved.world2Unlocked);
        Assert.True(new SaveManager().Load().world2Unlocked);
        // The old screen object is destroyed and compares false; the new level select has World
        // 2's first level open.
        Assert.True(EngineHost.RunUntil(() => !screen));
        screen = WaitForScreen<LevelSelectController>();
        Assert.True(Level(screen, 1, 0).interactable);
        Assert.Empty(EngineHost.Exceptions);
    }
}
