/*
 * Plays single levels in the engine host, from loading the scene through the start countdown to
 * timing, pausing, ads, tutorials and leaving for the garage. Each test reaches the title screen,
 * registers a level with LevelScene, loads it and ends the countdown with EndCounter before
 * acting. Time on the level is read from the TimeManager on the LevelController, and
 * Time.timeScale shows whether the game is paused. The ad test counts interstitial requests
 * through the static failure event and unhooks its handler in a finally block.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static LevelScene;

public class LevelTests : EngineTest
{

    /// <summary>
    /// Seconds the level's TimeManager has counted; it stays at 0 during the countdown and does not
    /// advance while paused.
    /// </summary>
    static float LevelTime()
    {
        return LevelController.Instance.GetComponent<TimeManager>().GetFloatTime();
    }

    /// <summary>The level with the Buggy, and the garage that Menu leads to.</summary>
    static void RegisterLevel(int level, int car)
    {
        LevelScene.Register(level, car, LevelScene.Truck.Buggy);
        // The Garage gets a bare canvas, enough for tests that only check the scene name after
        // leaving a level.
        EngineHost.RegisterScene(SceneNames.Garage.ToString(), () => Opening.NewCanvas());
    }

    [Fact]
    public void LevelFindsTheCarCountsDownAndTheTimePassesTheStarLimits()
    {
        ReachTitleScreen();
        // Level 12: 3 stars under 42 s, 2 under 45, 1 under 48. The scene holds MainCar0 while car
        // 2 is saved.
        LevelScene.Register(12, 0, LevelScene.Truck.Buggy);
        Saved.isTutorial = false;

        LevelScene.Load(12);

        // Level 12 is the second level of World 2 (10 + 2), hence this scene name.
        Assert.Equal("World_2_LVL_2", Application.loadedLevelName);
        // The saved car follows the car the scene was registered with, here 0.
        Assert.Equal(0, Saved.currentCar);
        Assert.NotNull(GameObject.Find("MainCar0").GetComponent<PlayerInputController>());
        AudioSource music = GameManager.mainSoundHolder.GetComponent<AudioSource>();
        Assert.Equal("Music_InGame", music.clip.name);
        Assert.True(music.isPlaying);
        // Markers sit where the sliding indicator (from x 300 to 0 at 48 s) passes each limit.
        Transform stars = GameObject.Find("StarContainer").transform;
        // Each marker sits at 300 * (48 - limit) / 48: the 48 s limit gives 0, 45 s gives 18.75
        // and 42 s gives 37.5.
        Assert.Equal(new[] { 0f, 18.75f, 37.5f }, Enumerable.Range(0, 3).Select(i => ((RectTransform)stars.GetChild(i)).anchoredPosition.x));
        // The countdown object is a child of the game canvas.
        Assert.Same(GameManager.Instance.GetCanvas().transform, LevelScene.Counter().transform.parent);

        // Two seconds in, the countdown still holds the car and keeps the level clock at 0.
        EngineHost.RunFor(2f);
        Assert.True(LevelController.stopCar);
        Assert.Equal(0f, LevelTime());
        // Ending the countdown removes it, releases the car and leaves the time scale at 1.
        LevelScene.EndCounter();
        Assert.Null(LevelScene.Counter());
        Assert.False(LevelController.stopCar);
        Assert.Equal(1f, Time.timeScale);

        // A longer physics step (a project setting), so that a minute of the level runs quickly.
        Time.fixedDeltaTime = 0.1f;
        Assert.True(EngineHost.RunUntil(() => LevelTime() > 42.1f, 3000, 0.1f));
        // Past 42 s the 3-star limit is missed: the marker at 37.5 (child 2) hides while the
        // 2-star marker (child 1) still shows.
        Assert.False(stars.GetChild(2).gameObject.activeSelf);
        Assert.False(stars.GetChild(3).gameObject.activeSelf);
        Assert.True(stars.GetChild(1).gameObject.activeSelf);
        float x = ((RectTransform)GameObject.Find("TimeIndicator").transform).anchoredPosition.x;
        // The indicator follows the same formula at the current time, with 0.1 s of tolerance; at
        // 42.5 s the range is 34.375 to 35.
        Assert.InRange(x, 300f * (48f - LevelTime()) / 48f, 300f * (48.1f - LevelTime()) / 48f);

        Assert.True(EngineHost.RunUntil(() => LevelTime() > 45.1f, 3000, 0.1f));
        // Past 45 s the 2-star marker hides as well, and only the 1-star marker (child 0) remains.
        Assert.False(stars.GetChild(1).gameObject.activeSelf);
        Assert.False(stars.GetChild(4).gameObject.activeSelf);
        Assert.True(stars.GetChild(0).gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PauseFreezesTheGameUntilResumeAndRestartOrMenuLeave()
    {
        ReachTitleScreen();
        RegisterLevel(12, 2);
        LevelScene.Load(12);
        LevelScene.EndCounter();
        // Holding fire spins the minigun up, with its sound.
        Input.SetKey(KeyCode.Space, true);
        EngineHost.RunFor(0.1f);
        // The spin-up sound is found by clip name among the AudioSources on the level's sound
        // holder.
        AudioSource spinUp = LevelController.soundsHolder.GetComponents<AudioSource>().Single(s => s.clip.name == "RotateUp");
        Assert.True(spinUp.isPlaying);
        // Level time just before the pause, compared below to show that the clock stopped and then
        // ran on.
        float time = LevelTime();

        Click(AllButtons.PauseButton_InGameInterface.ToString());
        // The half-second waits cover the popup sliding in or out; once in, it sits at the local
        // origin.
        EngineHost.RunFor(0.5f);
        GameObject popup = GameObject.Find("Pause_Popup");
        Assert.Equal("Resume", popup.GetComponent<InGameMenuPopup>().resumeLabel.text);
        Assert.Equal(Vector3.zero, popup.transform.localPosition);
        Assert.Equal(0f, Time.timeScale);
        // While paused, the clock and the spin-up sound stop, but the music keeps playing.
        Assert.Equal(time, LevelTime());
        Assert.False(spinUp.isPlaying);
        Assert.True(GameManager.mainSoundHolder.GetComponent<AudioSource>().isPlaying);

        Click(AllButtons.Resume_PausePopUp.ToString());
        EngineHost.RunFor(0.5f);
        // Resume destroys the popup, and a destroyed object compares false.
        Assert.False(popup);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(spinUp.isPlaying);
        Assert.True(LevelTime() > time);

        // The app sent to the background pauses the same way; Restart plays the level again.
        EngineHost.Broadcast("OnApplicationPause", true);
        EngineHost.RunFor(0.5f);
        Assert.Equal(0f, Time.timeScale);
        // Restart is clicked on the popup that the background pause opened, and the level comes
        // back at a time scale of 1.
        Click(AllButtons.Restart_PausePopUp.ToString());
        LevelScene.Loaded();
        Assert.Equal("World_2_LVL_2", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);

        LevelScene.EndCounter();
        Click(AllButtons.PauseButton_InGameInterface.ToString());
        EngineHost.RunFor(0.5f);
        // Menu leads to the garage, and the hub music switches back to the menu track.
        Click(AllButtons.Menu_PausePopUp.ToString());
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Garage"));
        Assert.Equal("Music_MainMenu", GameManager.mainSoundHolder.GetComponent<AudioSource>().clip.name);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EveryThirdExitAsksForAnInterstitialUnlessThePlayerBoughtSomething()
    {
        // Every interstitial request fails here, so the failure count stands for the number of
        // requests.
        int requests = 0;
        Action<string> failed = error => requests++;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += failed;
        try
        {
            ReachTitleScreen();
            RegisterLevel(12, 2);
            // The counter at 2 makes the next exit the third; for a buyer that exit moves it to 3
            // without a request.
            Saved.showAdsNumber = 2;
            LevelScene.Load(12);
            LevelScene.EndCounter();

            // A buyer sees none, even on a third exit.
            Click(AllButtons.PauseButton_InGameInterface.ToString());
            EngineHost.RunFor(0.5f);
            int before = requests;
            Click(AllButtons.Restart_PausePopUp.ToString());
            Assert.Equal(before, requests);
            Assert.Equal(3, Saved.showAdsNumber);

            Saved.hasBoughtSomething = false;
            // From 1, the death and Retry make the second exit, with no request, and the Menu
            // click after it is the third.
            Saved.showAdsNumber = 1;
            LevelScene.Loaded();
            LevelScene.EndCounter();
            // Touching the Death trigger fails the level and opens the level-failed popup with its
            // Retry button.
            LevelScene.Touch(LevelScene.Car(), "Death");
            EngineHost.RunFor(0.5f);
            before = requests;
            Click(AllButtons.RetryButton_LevelFailed.ToString());
            Assert.Equal(before, requests);

            // The third exit asks for one; the request does not fill, and the listener's failed
            // event sends AdFinished, which goes on to the garage.
            LevelScene.Loaded();
            LevelScene.EndCounter();
            Click(AllButtons.PauseButton_InGameInterface.ToString());
            EngineHost.RunFor(0.5f);
            before = requests;
            Click(AllButtons.Menu_PausePopUp.ToString());
            Assert.Equal(before + 1, requests);
            // After a request the counter goes back to 0, and the count of three starts again.
            Assert.Equal(0, Saved.showAdsNumber);
            Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Garage"));
            Assert.Empty(EngineHost.Exceptions);
        }
        finally
        {
            // Removed in finally, so the static event keeps no handler from this test even when an
            // assertion fails.
            AdmobAdAgent.OnFailedToReceiveAdInterstitial -= failed;
        }
    }

    [Fact]
    public void OnLevelOneTheTutorialsPauseTheGameUntilClosed()
    {
        ReachTitleScreen();
        // Level 1: 3 stars under 60 s.
        RegisterLevel(1, 2);
        LevelScene.Load(1);
        LevelScene.EndCounter();
        GameObject car = LevelScene.Car();

        // Each pair holds the trigger name's suffix and the popup text expected for it.
        foreach (string[] tutorial in new[] { new[] { "Fire", "Tap the fire buttons to shoot the targets." }, new[] { "Tilt", "Tilt your device to steer the truck." } })
        {
            // Touching a trigger pauses the game, disables that trigger's collider and slides its
            // popup in.
            LevelScene.Touch(car, "Tutorial" + tutorial[0]);
            EngineHost.RunFor(0.5f);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(GameObject.Find("Tutorial" + tutorial[0]).GetComponent<Collider>().enabled);
            GameObject popup = GameObject.Find("Tutorial" + tutorial[0] + "_Popup");
            Assert.Equal(Vector3.zero, popup.transform.localPosition);
            Assert.Equal(tutorial[1], popup.GetComponentInChildren<UnityEngine.UI.Text>().text);
            // The close button is named after its popup; closing destroys the popup and restores a
            // time scale of 1.
            Click("CloseTutorial" + tutorial[0] + "_Popup");
            EngineHost.RunFor(0.5f);
            Assert.False(popup);
            Assert.Equal(1f, Time.timeScale);
        }

        // A longer physics step (a project setting), so that a minute of the level runs quickly.
        Time.fixedDeltaTime = 0.1f;
        // The next pause comes as the level clock reaches 60 s, level 1's 3-star limit, and by
        // then isTutorial has been cleared.
        Assert.True(EngineHost.RunUntil(() => Time.timeScale == 0f, 3000, 0.1f));
        Assert.InRange(LevelTime(), 60f, 60.2f);
        Assert.False(Saved.isTutorial);
        EngineHost.RunFor(0.5f);
        Click(AllButtons.CloseTutorialStars_Popup.ToString());
        // Five seconds after closing, the stars popup is gone and time runs normally.
        EngineHost.RunFor(5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("TutorialStars_Popup"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
