/*
 * Plays levels from the title screen and checks how damage, death and the finish end them. The
 * checks cover shield and life and their indicators, the failed and completed popups, star times,
 * coin payouts, achievements and what is saved. LevelScene builds and loads each level. Hit and
 * Finish then send trigger contacts as the physics would, and EngineHost runs frames until the
 * scripts react. A new SaveManager reads stored values from the file, while Saved and the
 * LevelController statics show the live state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static LevelScene;

public class LevelEndTests : EngineTest
{

    /// <summary>
    /// Indicators move along anchored x. The asserts fit 2 pixels a point: shield 50 is at 100 and
    /// 30 at 60, while life moves the other way, with 100 at 160 and 90 at 180.
    /// </summary>
    static float X(string indicator)
    {
        return ((RectTransform)GameObject.Find(indicator).transform).anchoredPosition.x;
    }

    /// <summary>A target of the scene touches the truck's body, as the engine reports it.</summary>
    static void Hit(string target)
    {
        // The target's Trigger child gets OnTriggerEnter with the truck's BodyCollider. The one
        // frame after it lets damage and indicators update.
        GameObject.Find(target).transform.Find("Trigger").gameObject.SendMessage("OnTriggerEnter", GameObject.Find("BodyCollider").GetComponent<Collider>());
        EngineHost.RunFrame();
    }

    /// <summary>Plays the level from the title screen, runs it for the given seconds, then touches the finish.</summary>
    static InGameLevelCompletedPopUp Finish(int level, int car, float seconds)
    {
        LevelScene.Load(level);
        LevelScene.EndCounter();
        // A longer physics step (a project setting), so that a minute of the level runs quickly.
        Time.fixedDeltaTime = 0.1f;
        float start = Time.time;
        // The wait counts game time from after loading and stops once the given seconds have
        // passed. The 0.5 s after the finish gives the popup time to open.
        EngineHost.RunUntil(() => Time.time - start >= seconds, 3000, 0.1f);
        LevelScene.Touch(LevelScene.Car(), "Finish");
        EngineHost.RunFor(0.5f);
        return Object.FindObjectOfType<InGameLevelCompletedPopUp>();
    }

    [Fact]
    public void ShieldTakesTheHitsFirstThenLifeAndTheDeathTriggerFailsTheLevel()
    {
        ReachTitleScreen();
        // Level 12 of world 2 with the Hummer, with a crate hitting for 20 and a wall hitting for
        // 40 further along z.
        LevelScene.Register(12, 2, LevelScene.Truck.Hummer, () =>
        {
            LevelScene.Target("Crate", new Vector3(0f, 1f, 40f), 10).damage = 20f;
            LevelScene.Target("Wall", new Vector3(0f, 1f, 80f), 10).damage = 40f;
        });
        // Armor 2 holds a shield of up to 100; the saved car has 80 life and 50 shield.
        Saved.currentArmor[2] = 2;
        Saved.health = 80f;
        Saved.shield = 50f;
        LevelScene.Load(12);
        LevelScene.EndCounter();
        // Life begins at 100 here, not at the saved 80, while the shield keeps the saved 50.
        Assert.Equal(160f, X("LifeIndicator"));
        Assert.Equal(100f, X("ShieldIndicator"));

        Hit("Crate");
        // The crate's 20 comes off the shield alone: 50 - 20 = 30, and life stays at 100.
        Assert.Equal(30f, LevelController.carShield);
        Assert.Equal(60f, X("ShieldIndicator"));
        Assert.Equal(100f, LevelController.carLife);
        // A hit larger than the shield empties it and takes the rest from life.
        Hit("Wall");
        Assert.Equal(0f, LevelController.carShield);
        Assert.Equal(0f, X("ShieldIndicator"));
        // The wall's 40 takes the remaining 30 of shield and 10 of life, so life is 100 - 10 = 90.
        Assert.Equal(90f, LevelController.carLife);
        Assert.Equal(180f, X("LifeIndicator"));
        Assert.Null(Object.FindObjectOfType<InGameLevelFailedPopup>());

        LevelScene.Touch(LevelScene.Car(), "Death");
        EngineHost.RunFor(0.5f);
        Assert.True(LevelController.stopCar);
        InGameLevelFailedPopup popup = Object.FindObjectOfType<InGameLevelFailedPopup>();
        Assert.Equal("Mission 12 failed!", popup.missionFailed.text);
        SavedProperties stored = new SaveManager().Load();
        // After the failure, the save holds full health and, with armor 2, a full shield of 100.
        Assert.Equal(100f, stored.health);
        Assert.Equal(100f, stored.shield);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AHitThatBreaksTheShieldAndEndsTheLifeKillsOnce()
    {
        ReachTitleScreen();
        // Car 1 with armor 1 and a shield of 10 meets a tower that hits for 150.
        LevelScene.Register(3, 1, LevelScene.Truck.Drill, () => LevelScene.Target("Tower", new Vector3(0f, 1f, 40f), 10).damage = 150f);
        Saved.currentCar = 1;
        Saved.currentArmor[1] = 1;
        Saved.shield = 10f;
        LevelScene.Load(3);
        LevelScene.EndCounter();

        Hit("Tower");
        EngineHost.RunFor(0.5f);
        Assert.Equal(0f, LevelController.carShield);
        // 10 of the 150 empties the shield and the other 140 takes life from 100 to -40, below
        // zero.
        Assert.Equal(-40f, LevelController.carLife);
        Assert.True(LevelController.carDead);
        Assert.True(LevelController.stopCar);
        Assert.NotNull(GameObject.Find("Explosion_Fire(Clone)"));
        Assert.NotNull(Object.FindObjectOfType<InGameLevelFailedPopup>());
        // A dead car does not die again.
        LevelScene.Touch(LevelScene.Car(), "Death");
        EngineHost.RunFor(0.5f);
        Assert.Single(Object.FindObjectsOfType<InGameLevelFailedPopup>());
        SavedProperties stored = new SaveManager().Load();
        Assert.Equal(100f, stored.health);
        // Health is stored as 100 and the shield as 50, the most that armor 1 holds.
        Assert.Equal(50f, stored.shield);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FirstClearPaysForTheStarsOpensTheNextLevelAndContinuesWithTheNextCar()
    {
        List<string> unlocked = new List<string>();
        // The achievement event is static, so the handler is removed in finally and cannot reach
        // later tests.
        GoogleGPGSAgent.OnAchievementUnlocked_Delegate unlock = unlocked.Add;
        GoogleGPGSAgent.OnAchievementUnlocked += unlock;
        try
        {
            ReachTitleScreen();
            GoogleGPGS.Instance().Login();
            GameManager.loginForAchievements = true;
            LevelScene.Register(5, 0, LevelScene.Truck.Buggy);
            // The level select is registered as a scene with only a new canvas, which is enough
            // for Continue to load it.
            EngineHost.RegisterScene(SceneNames.LevelSelect.ToString(), () => Opening.NewCanvas());
            Saved.currentCar = 0;
            Saved.levelsDone = 4;
            Saved.coins = 1000;
            Saved.shield = 100f;

            // The finish comes after 3 s, under every star limit.
            InGameLevelCompletedPopUp popup = Finish(5, 0, 3f);

            // Level 5 gives 3 stars under 60 s; car 0 earns 250 for them.
            Assert.Equal("Mission 5 completed!", popup.missionLabel.text);
            Assert.Equal("00:03", popup.timeLabel.text);
            Assert.Equal(new[] { "< 01:20", "< 01:10", "< 01:00" }, new[] { popup.limit1.text, popup.limit2.text, popup.limit3.text });
            Assert.Equal("250", popup.coinsThisLevelLabel.text);
            Assert.Equal("Total coins: 1250", popup.totalCoinsLabel.text);
            Assert.True(popup.starsGo[2].activeSelf);
            SavedProperties stored = new SaveManager().Load();
            // This first clear raises levelsDone from 4 to 5 and the current level to 6. Stars are
            // kept at index level - 1.
            Assert.Equal(5, stored.levelsDone);
            Assert.Equal(6, stored.currentLevel);
            Assert.Equal(3, stored.starsOnEachLevel[4]);
            Assert.Equal(1250, stored.coins);
            // Finish 5 levels, with full life, with full shield.
            Assert.Equal(new[] { "ACHIEVEMENT_ID_06", "ACHIEVEMENT_ID_15", "ACHIEVEMENT_ID_19" }, unlocked);

            // The finish counts once.
            Assert.False(GameObject.Find("Finish").GetComponent<Collider>().enabled);
            LevelScene.Touch(LevelScene.Car(), "Finish");
            EngineHost.RunFor(0.5f);
            Assert.Single(Object.FindObjectsOfType<InGameLevelCompletedPopUp>());
            Assert.Equal(1250, Saved.coins);

            Click(AllButtons.Continue_LevelCompletedPopup.ToString());
            Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "LevelSelect"));
            // Continue also moves play on to the next car, from 0 to 1.
            Assert.Equal(1, Saved.currentCar);
            Assert.Empty(EngineHost.Exceptions);
        }
        finally
        {
            GoogleGPGSAgent.OnAchievementUnlocked -= unlock;
        }
    }

    [Fact]
    public void ReplayPaysOnlyTheStarsGainedPlusTheBonus()
    {
        ReachTitleScreen();
        LevelScene.Register(12, 2, LevelScene.Truck.Hummer);
        EngineHost.RegisterScene(SceneNames.LevelSelect.ToString(), () => Opening.NewCanvas());
        // With 20 levels done, level 12 is a replay: levelsDone stays at 20 while the current
        // level still becomes 13.
        Saved.levelsDone = 20;
        Saved.starsOnEachLevel[11] = 1;

        InGameLevelCompletedPopUp popup = Finish(12, 2, 3f);

        // Car 2: 3 stars 800 less the 600 of the star owned, plus the bonus 500.
        Assert.Equal("700", popup.coinsThisLevelLabel.text);
        Assert.Equal(20, Saved.levelsDone);
        Assert.Equal(13, Saved.currentLevel);
        Assert.Equal(3, new SaveManager().Load().starsOnEachLevel[11]);
        // The popup lights all three stars earned, the first and third checked here.
        Assert.True(popup.starsGo[0].activeSelf && popup.starsGo[2].activeSelf);

        Click(AllButtons.LevelSelect_LevelCompletedPopup.ToString());
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "LevelSelect"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ATimeEqualToALimitEarnsNoStarForIt()
    {
        ReachTitleScreen();
        LevelScene.Register(12, 2, LevelScene.Truck.Hummer);
        EngineHost.RegisterScene(SceneNames.Garage.ToString(), () => Opening.NewCanvas());
        Saved.levelsDone = 11;
        // With 11 levels done, level 12 is the next new level.
        Saved.isTutorial = false;

        // 42.x s counts as 42, the 3-star limit: 2 stars, which pay car 2 700.
        InGameLevelCompletedPopUp popup = Finish(12, 2, 42.05f);

        Assert.Equal("00:42", popup.timeLabel.text);
        Assert.Equal(2, Saved.starsOnEachLevel[11]);
        Assert.Equal("700", popup.coinsThisLevelLabel.text);
        // Two stars light and the third stays off.
        Assert.False(popup.starsGo[2].activeSelf);
        Assert.True(popup.starsGo[1].activeSelf);

        Click(AllButtons.Garage_LevelCompletedPopup.ToString());
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Garage"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ContinuingAfterTheLastLevelCompletesTheGame()
    {
        ReachTitleScreen();
        LevelScene.Register(30, 2, LevelScene.Truck.Hummer);
        // With 29 levels done, level 30, the last one, is a first clear.
        Saved.levelsDone = 29;

        InGameLevelCompletedPopUp popup = Finish(30, 2, 3f);
        // After a tenth level only the renamed menu button goes on.
        Assert.False(popup.nextLevelButton.gameObject.activeSelf);
        Assert.Equal("Continue", popup.menuLabel.text);

        Click(AllButtons.Continue_LevelCompletedPopup.ToString());
        EngineHost.RunFor(0.5f);
        InGameGameCompletedPopUp completed = Object.FindObjectOfType<InGameGameCompletedPopUp>();
        Assert.Equal("Congratulations! You finished the game!", completed.infoText.text);
        // The current level stays at 30, since no level follows it.
        Assert.Equal(30, Saved.currentLevel);

        Click(AllButtons.MenuButton_GameCompletedPopup.ToString());
        WaitForScreen<TitleScreenController>();
        Assert.Empty(EngineHost.Exceptions);
    }
}
