// Stand-in for the Google Play Games agent's service object (GoogleGPGS): a local player who
// always signs in, with unlocked achievements and submitted scores kept in memory.
using System;
using System.Collections.Generic;

/// <summary>
/// The Google Play Games service for the one local player. Every call answers at once through the
/// matching GoogleGPGSAgent event. Achievements and scores need a signed-in player; before Login
/// they fail with an error event.
/// </summary>
public class GoogleGPGS
{
    private const string LocalPlayerId = "local_player";
    private const string LocalPlayerName = "Local Player";
    private const string NotSignedIn = "The player is not signed in.";

    private static GoogleGPGS instance;

    private bool signedIn;
    // Unlocked achievement ids in the order of unlocking, and each one's unlock time (ms since 1970).
    private readonly List<string> unlockedIds = new List<string>();
    private readonly Dictionary<string, long> unlockTimes = new Dictionary<string, long>();
    // The player's best score on each leaderboard, and when it was submitted.
    private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
    private readonly Dictionary<string, long> bestScoreTimes = new Dictionary<string, long>();

    private GoogleGPGS()
    {
    }

    /// <summary>
    /// The service object; the first call starts the service and raises OnInitializationCompleted.
    /// </summary>
    public static GoogleGPGS Instance()
    {
        if (instance == null)
        {
            instance = new GoogleGPGS();
            GoogleGPGSAgent.TriggerInitializationCompletedEvent();
        }
        return instance;
    }

    /// <summary>
    /// Signs the local player in; every call reports OnUserLoggedIn, also when already signed in.
    /// </summary>
    public void Login()
    {
        signedIn = true;
        GoogleGPGSAgent.TriggerUserLoggedInEvent();
    }

    /// <summary>
    /// Unlocks the achievement for the player. Unlocking it again keeps the first unlock time.
    /// </summary>
    public void UnlockAchievement(string achievementId)
    {
        if (!signedIn)
        {
            GoogleGPGSAgent.TriggerFailedToUnlockAchievementEvent(achievementId, NotSignedIn);
            return;
        }
        if (!unlockTimes.ContainsKey(achievementId))
        {
            unlockedIds.Add(achievementId);
            unlockTimes[achievementId] = Now();
        }
        GoogleGPGSAgent.TriggerAchievementUnlockedEvent(achievementId);
    }

    /// <summary>
    /// Reports every achievement the player has unlocked, in the order of unlocking.
    /// </summary>
    public void LoadAchievements()
    {
        if (!signedIn)
        {
            GoogleGPGSAgent.TriggerFailedToLoadAchievementsEvent(NotSignedIn);
            return;
        }
        List<GoogleAchievementInfo> achievements = new List<GoogleAchievementInfo>();
        foreach (string id in unlockedIds)
        {
            GoogleAchievementInfo info = new GoogleAchievementInfo();
            info.achievementId = id;
            info.name = id;
            info.description = string.Empty;
            info.type = 0;
            info.state = GoogleAchievementState.Unlocked;
            info.formattedTotalSteps = string.Empty;
            info.formattedCurrentSteps = string.Empty;
            info.playerId = LocalPlayerId;
            info.unlockedImageUri = string.Empty;
            info.revealedImageUri = string.Empty;
            info.lastUpdatedTimestamp = unlockTimes[id];
            achievements.Add(info);
        }
        GoogleGPGSAgent.TriggerAchievementsLoadedEvent(achievements);
    }

    /// <summary>
    /// Submits a score; the leaderboard keeps the player's highest.
    /// </summary>
    public void SubmitScore(string leaderboardId, long score)
    {
        if (!signedIn)
        {
            GoogleGPGSAgent.TriggerFailedToSubmitScoreEvent(leaderboardId, NotSignedIn);
            return;
        }
        long best;
        if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
        {
            bestScores[leaderboardId] = score;
            bestScoreTimes[leaderboardId] = Now();
        }
        GoogleGPGSAgent.TriggerScoreSubmittedEvent(leaderboardId);
    }

    /// <summary>
    /// Opens the leaderboard. There is no screen here: its entries (the player's best score, if
    /// any) are reported through OnLeaderboardScoresLoaded, then the board counts as dismissed.
    /// </summary>
    public void ShowLeaderboard(string leaderboardId)
    {
        if (!signedIn)
        {
            GoogleGPGSAgent.TriggerFailedToShowLeaderboardsEvent(NotSignedIn);
            return;
        }
        List<GoogleScoreInfo> scores = new List<GoogleScoreInfo>();
        long best;
        if (bestScores.TryGetValue(leaderboardId, out best))
        {
            GoogleScoreInfo entry = new GoogleScoreInfo();
            entry.playerId = LocalPlayerId;
            entry.displayName = LocalPlayerName;
            entry.rank = 1;
            entry.displayRank = entry.rank.ToString();
            entry.rawScore = best;
            entry.displayScore = best.ToString();
            entry.scoreHolderIconImageUri = string.Empty;
            entry.scoreHolderHiResImageUri = string.Empty;
            entry.timestampMillis = bestScoreTimes[leaderboardId];
            scores.Add(entry);
        }
        GoogleGPGSAgent.TriggerLeaderboardScoresLoadedEvent(leaderboardId, scores);
        GoogleGPGSAgent.TriggerLeaderboardsDismissedEvent();
    }

    private static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
