/*
 * Checks how the game talks to online services through their agent classes: Google Play Games
 * sign-in, achievements and leaderboards through GoogleGPGS and the static GoogleGPGSAgent events,
 * analytics events queued in GA_Queue, and interstitial endings passed on by AdmobAdListener.
 * Tests subscribe to the static events and unsubscribe before asserting. GA_Queue is measured from
 * its count at the start of a test because it may already hold items. Console output is captured
 * where only a log line shows the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : EngineTest
{
    [Fact]
    public void SignInLoadsTheUnlockedAchievementsAndOnlyNewOnesAreSubmitted()
    {
        StartGame();
        // The listener passes the sign-in on to the game, so it must exist before Login is called.
        GoogleGPGSListener listener = new GameObject("GoogleGPGSListener").AddComponent<GoogleGPGSListener>();
        IAchievements achievements = GameManager.Instance.GetAchievementManager();
        List<string> unlocked = new List<string>();
        GoogleGPGSAgent.OnAchievementUnlocked_Delegate record = unlocked.Add;
        GoogleGPGSAgent.OnAchievementUnlocked += record;

        // A disabled listener does not hear the sign-in, so the game does not count it.
        listener.enabled = false;
        GoogleGPGS.Instance().Login();
        achievements.SumbitAchievement(AchievementName.Refill3Times);
        // Neither the sign-in flag nor the achievement went through, because the disabled listener
        // ignored the login.
        Assert.False(GameManager.loginForAchievements);
        Assert.Empty(unlocked);

        listener.enabled = true;
        GoogleGPGS.Instance().Login();
        Assert.True(GameManager.loginForAchievements);
        achievements.SumbitAchievement(AchievementName.Refill3Times);
        // Refill3Times is sent under the id "ACHIEVEMENT_ID_20".
        Assert.Equal(new[] { "ACHIEVEMENT_ID_20" }, unlocked);

        // The next sign-in loads it back as unlocked: it is complete and not sent again. A copy of
        // the listener that comes with a scene loaded again does not hear it a second time.
        new GameObject("GoogleGPGSListener").AddComponent<GoogleGPGSListener>();
        // Console output is captured to count the sign-in handler's log lines. One
        // "OnUserLoggedIn() Fired" splits the log into two parts, so a Length of 2 means one
        // handler ran although two listeners exist.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            GoogleGPGS.Instance().Login();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(2, log.ToString().Split("OnUserLoggedIn() Fired").Length);
        achievements.SumbitAchievement(AchievementName.Refill3Times);
        GoogleGPGSAgent.OnAchievementUnlocked -= record;
        listener.enabled = false;
        Assert.Single(unlocked);
    }

    [Fact]
    public void LeaderboardSubmitsTheScoreAndItsPressButtonShowsIt()
    {
        LeaderboardManager leaderboard = new GameObject("Leaderboard").AddComponent<LeaderboardManager>();
        List<long> shown = new List<long>();
        GoogleGPGSAgent.OnLeaderboardScoresLoaded_Delegate record = (id, scores) => shown.AddRange(scores.Select(s => s.rawScore));
        GoogleGPGSAgent.OnLeaderboardScoresLoaded += record;
        GoogleGPGS.Instance().Login();

        // 12,000,000,000 is beyond the int range, so the score has to travel as a long all the way
        // to the loaded scores.
        leaderboard.SubmitScore(12000000000L);
        EngineHost.RunFrame();
        Assert.Empty(shown);
        // Submitting loads no scores; only the "Press" button shows the leaderboard and raises the
        // scores-loaded event.
        GUI.Press("Press");
        EngineHost.RunFrame();
        GoogleGPGSAgent.OnLeaderboardScoresLoaded -= record;
        Assert.Equal(new[] { 12000000000L }, shown);
    }

    [Fact]
    public void NewUserQueuesOnlyTheFieldsGivenAndNothingWhenNoneIs()
    {
        int queued = GA_Queue.Items.Count;
        // In the first call, birth year 0 and the null fields are left out, while friend count 0
        // and the empty android_id are queued. Values are sent as strings and gender as a single
        // char.
        new GA_User().NewUser(GA_User.Gender.Female, 0, 0, null, "", null, null, null, null, null, null);
        new GA_User().NewUser(GA_User.Gender.Male, 1990, null);
        Assert.Equal(queued + 2, GA_Queue.Items.Count);
        Assert.All(GA_Queue.Items.Skip(queued), item => Assert.Equal(GA_Submit.CategoryType.GA_User, item.Type));
        Hashtable female = GA_Queue.Items[queued].Parameters;
        Assert.Equal(new Hashtable { { "gender", 'F' }, { "friend_count", "0" }, { "android_id", "" } }, female);
        Assert.Equal(new Hashtable { { "gender", 'M' }, { "birth_year", "1990" } }, GA_Queue.Items[queued + 1].Parameters);

        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            // Unknown gender, birth year 0 and no other fields leave nothing to send, so no item
            // is queued and only a warning is logged.
            new GA_User().NewUser(GA_User.Gender.Unknown, 0, null);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(queued + 2, GA_Queue.Items.Count);
        Assert.Contains("Warning: GA: No data to send with NewUser event", log.ToString());
    }

    [Fact]
    public void ScreensQueueTheirDesignAndBusinessEvents()
    {
        TitleScreenController title = ReachTitleScreen();
        int queued = GA_Queue.Items.Count;
        // The Google Play button on the title screen queues a design event with the id
        // "GooglePlay:TitleScreen".
        Click(AllButtons.GooglePlayButton.ToString());

        EngineHost.RegisterScene(SceneNames.Shop.ToString(), () =>
        {
            ShopController shop = Opening.LayOutScreen<ShopController>("Shop");
            shop.restore = Opening.Child(shop.gameObject, "Restore").AddComponent<Text>();
            shop.ads = Opening.Child(shop.gameObject, "Ads").AddComponent<Text>();
            shop.freeStuff = Enumerable.Range(1, 5).Select(i =>
            {
                Free free = Opening.Child(shop.gameObject, "Free" + i).AddComponent<Free>();
                free.label = Opening.Child(free.gameObject, "Label").AddComponent<Text>();
                free.coins = Opening.Child(free.gameObject, "Coins").AddComponent<Text>();
                return free;
            }).ToArray();
        });
        // The shop is loaded through the title screen's LoadNewScene with the loading-prefab
        // transition, as a player would reach it.
        title.LoadNewScene(SceneNames.Shop, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
        WaitForScreen<ShopController>();
        // Clicking a coin pack queues a purchase event "Try Purchase" whose currency parameter
        // holds the product id.
        Click("gunrider.coins2");

        IEnumerable<GA_Queue.Item> events = GA_Queue.Items.Skip(queued);
        Assert.Equal(new[] { GA_Submit.CategoryType.GA_Event, GA_Submit.CategoryType.GA_Purchase }, events.Select(e => e.Type));
        Assert.Equal(new object[] { "GooglePlay:TitleScreen", "Try Purchase" }, events.Select(e => e.Parameters["event_id"]));
        Assert.Equal("gunrider.coins2", events.Last().Parameters["currency"]);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AdListenerTellsItsTargetWhenAnInterstitialEndsWhileEnabled()
    {
        AdmobAdListener listener = new GameObject("AdmobAdListener").AddComponent<AdmobAdListener>();
        AdmobAdListener.target = new GameObject("Popup").AddComponent<AdFinishedRecorder>().gameObject;

        // Each of the three endings (the ad failed to fill, was dismissed, was hidden) reaches the
        // target as one AdFinished call with its name, in that order.
        Assert.Equal(new[] { "Failed", "Dismiss", "Hidden" }, InterstitialEnds());
        listener.enabled = false;
        // A disabled listener passes nothing on to the target.
        Assert.Empty(InterstitialEnds());
    }

    static List<string> InterstitialEnds()
    {
        AdFinishedRecorder target = AdmobAdListener.target.GetComponent<AdFinishedRecorder>();
        target.responses.Clear();
        // The interstitial never fills, which raises the failure; the dismiss and hidden events
        // are then triggered by hand.
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAdAgent.TriggerDismissScreenInterstitialEvent();
        AdmobAdAgent.TriggerAdHiddenEvent();
        return target.responses.ToList();
    }
}

/// <summary>The object that waits on an interstitial: it keeps the AdFinished answers it gets.</summary>
public class AdFinishedRecorder : MonoBehaviour
{
    public List<string> responses = new List<string>();

    /// <summary>
    /// Private and never called directly, so it is reached only by its name "AdFinished".
    /// </summary>
    void AdFinished(string response)
    {
        responses.Add(response);
    }
}
