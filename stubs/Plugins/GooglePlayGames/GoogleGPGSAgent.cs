// Stand-in for the Google Play Games agent's event hub (GoogleGPGSAgent): the static events that
// the native plugin would raise, and the registration of the listener object.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static events of the Google Play Games service. GoogleGPGS raises the ones its local stand-in
/// work produces (sign-in, achievements, scores, the leaderboard screen); the multiplayer, invitation,
/// cloud-data and saved-game events belong to services the game never starts, so nothing raises them.
/// </summary>
public static class GoogleGPGSAgent
{
    #region Delegates
    public delegate void OnInitializationCompleted_Delegate();
    public delegate void OnInitializationFailed_Delegate(string err);
    public delegate void OnUserLoggedIn_Delegate();
    public delegate void OnUserFailedToLogIn_Delegate(string err);
    public delegate void OnUserLoggedOut_Delegate();
    public delegate void OnUserInfoArrived_Delegate(GooglePlayerInfo userInfo);
    public delegate void OnFailedToGetUserInfo_Delegate(string err);
    public delegate void OnLeaderboardMetadataLoaded_Delegate(string leaderboardId, GoogleLeaderboardInfo leaderboardInfo);
    public delegate void OnFailedToLoadLeaderboardMetadata_Delegate(string leaderboardId, string err);
    public delegate void OnLeaderboardScoresLoaded_Delegate(string leaderboardId, List<GoogleScoreInfo> scores);
    public delegate void OnFailedToLoadLeaderboardScores_Delegate(string leaderboardId, string err);
    public delegate void OnCurrentPlayerLeaderboardScoreLoaded_Delegate(string leaderboardId, GoogleScoreInfo scoreInfo);
    public delegate void OnFailedToLoadCurrentPlayerLeaderboardScore_Delegate(string leaderboardId, string err);
    public delegate void OnAchievementsLoaded_Delegate(List<GoogleAchievementInfo> achievements);
    public delegate void OnFailedToLoadAchievements_Delegate(string err);
    public delegate void OnLeaderboardsDismissed_Delegate();
    public delegate void OnFailedToShowLeaderboards_Delegate(string err);
    public delegate void OnAchievementsDismissed_Delegate();
    public delegate void OnFailedToShowAchievements_Delegate(string err);
    public delegate void OnScoreSubmitted_Delegate(string leaderboardId);
    public delegate void OnFailedToSubmitScore_Delegate(string leaderboardId, string err);
    public delegate void OnAchievementUnlocked_Delegate(string achievementId);
    public delegate void OnFailedToUnlockAchievement_Delegate(string achievementId, string err);
    public delegate void OnAchievementIncremented_Delegate(string achievementId);
    public delegate void OnFailedToIncrementAchievement_Delegate(string achievementId, string err);
    public delegate void OnInvitationReceived_Delegate(string invitationId, string inviterName, string inviterParticipantId);
    public delegate void OnInvitationAccepted_Delegate(string inviterParticipantId);
    public delegate void OnInvitationDeclined_Delegate(string inviterParticipantId);
    public delegate void OnInvitationRemoved_Delegate(string invitationId);
    public delegate void OnInvitationInboxDismissed_Delegate();
    public delegate void OnFailedToShowInvitationInbox_Delegate(string err);
    public delegate void OnQuickGameStarted_Delegate();
    public delegate void OnFailedToStartQuickGame_Delegate(string err);
    public delegate void OnPlayersInvitedToRoom_Delegate(List<string> invitees);
    public delegate void OnFailedToInvitePlayersToRoom_Delegate(string err);
    public delegate void OnConnectedToRoom_Delegate(string roomId, List<GoogleParticipant> participants);
    public delegate void OnDisconnectedFromRoom_Delegate(string roomId, List<GoogleParticipant> participants);
    public delegate void OnPeerDeclined_Delegate(string roomId, List<GoogleParticipant> participants, List<string> peers);
    public delegate void OnPeerInvitedToRoom_Delegate(string roomId, List<GoogleParticipant> participants, List<string> peers);
    public delegate void OnPeerJoined_Delegate(string roomId, List<GoogleParticipant> participants, List<string> peers);
    public delegate void OnPeerLeft_Delegate(string roomId, List<GoogleParticipant> participants, List<string> peers);
    public delegate void OnPeersConnected_Delegate(string roomId, List<GoogleParticipant> participants, List<string> peers);
    public delegate void OnPeersDisconnected_Delegate(string roomId, List<GoogleParticipant> participants, List<string> peers);
    public delegate void OnP2PConnected_Delegate(string peerParticipantId);
    public delegate void OnP2PDisconnected_Delegate(string peerParticipantId);
    public delegate void OnRoomAutoMatching_Delegate(string roomId, List<GoogleParticipant> participants);
    public delegate void OnRoomConnecting_Delegate(string roomId, List<GoogleParticipant> participants);
    public delegate void OnGameReadyToStart_Delegate();
    public delegate void OnReliabeMessageBroadcasted_Delegate(string roomId);
    public delegate void OnFailedToBroadcastReliableMessage_Delegate(string roomId, string err);
    public delegate void OnReliableMessageSent_Delegate(string roomId, string recipientParticipantId);
    public delegate void OnFailedToSendReliableMessage_Delegate(string roomId, string recipientParticipantId, string err);
    public delegate void OnUnreliableMessageBroadcasted_Delegate(string roomId);
    public delegate void OnFailedToBroadcastUnreliableMessage_Delegate(string roomId, string err);
    public delegate void OnUnreliableMessageSent_Delegate(string roomId, List<string> recipientParticipantIds);
    public delegate void OnFailedToSendUnreliableMessage_Delegate(string roomId, List<string> recipientParticipantIds, string err);
    public delegate void OnMessageReceived_Delegate(string senderParticipantId, byte[] messageData);
    public delegate void OnDataSavedToCloud_Delegate(int stateKey, CloudDataResult result);
    public delegate void OnFailedToSaveDataToCloud_Delegate(int stateKey, string err);
    public delegate void OnDataLoadedFromCloud_Delegate(int stateKey, CloudDataResult result);
    public delegate void OnFailedToLoadDataFromCloud_Delegate(int stateKey, string err);
    public delegate void OnCloudSaveConflictResolved_Delegate(int stateKey, string resolvedVersion);
    public delegate void OnFailedToResolveCloudSaveConflict_Delegate(int stateKey, string resolvedVersion, string err);
    public delegate void OnSavedGameLoaded_Delegate(byte[] gameData);
    public delegate void OnFailedToLoadSavedGame_Delegate(string err);
    public delegate void OnGameSaved_Delegate();
    public delegate void OnFailedToSaveGame_Delegate(string err);
    #endregion

    #region Events raised by the stand-in
    public static event OnInitializationCompleted_Delegate OnInitializationCompleted;
    public static event OnUserLoggedIn_Delegate OnUserLoggedIn;
    public static event OnLeaderboardScoresLoaded_Delegate OnLeaderboardScoresLoaded;
    public static event OnAchievementsLoaded_Delegate OnAchievementsLoaded;
    public static event OnFailedToLoadAchievements_Delegate OnFailedToLoadAchievements;
    public static event OnLeaderboardsDismissed_Delegate OnLeaderboardsDismissed;
    public static event OnFailedToShowLeaderboards_Delegate OnFailedToShowLeaderboards;
    public static event OnScoreSubmitted_Delegate OnScoreSubmitted;
    public static event OnFailedToSubmitScore_Delegate OnFailedToSubmitScore;
    public static event OnAchievementUnlocked_Delegate OnAchievementUnlocked;
    public static event OnFailedToUnlockAchievement_Delegate OnFailedToUnlockAchievement;
    #endregion

    #region Events of services the game never starts
#pragma warning disable 0067 // declared for the subscribers, never raised here
    public static event OnInitializationFailed_Delegate OnInitializationFailed;
    public static event OnUserFailedToLogIn_Delegate OnUserFailedToLogIn;
    public static event OnUserLoggedOut_Delegate OnUserLoggedOut;
    public static event OnUserInfoArrived_Delegate OnUserInfoArrived;
    public static event OnFailedToGetUserInfo_Delegate OnFailedToGetUserInfo;
    public static event OnLeaderboardMetadataLoaded_Delegate OnLeaderboardMetadataLoaded;
    public static event OnFailedToLoadLeaderboardMetadata_Delegate OnFailedToLoadLeaderboardMetadata;
    public static event OnFailedToLoadLeaderboardScores_Delegate OnFailedToLoadLeaderboardScores;
    public static event OnCurrentPlayerLeaderboardScoreLoaded_Delegate OnCurrentPlayerLeaderboardScoreLoaded;
    public static event OnFailedToLoadCurrentPlayerLeaderboardScore_Delegate OnFailedToLoadCurrentPlayerLeaderboardScore;
    public static event OnAchievementsDismissed_Delegate OnAchievementsDismissed;
    public static event OnFailedToShowAchievements_Delegate OnFailedToShowAchievements;
    public static event OnAchievementIncremented_Delegate OnAchievementIncremented;
    public static event OnFailedToIncrementAchievement_Delegate OnFailedToIncrementAchievement;
    public static event OnInvitationReceived_Delegate OnInvitationReceived;
    public static event OnInvitationAccepted_Delegate OnInvitationAccepted;
    public static event OnInvitationDeclined_Delegate OnInvitationDeclined;
    public static event OnInvitationRemoved_Delegate OnInvitationRemoved;
    public static event OnInvitationInboxDismissed_Delegate OnInvitationInboxDismissed;
    public static event OnFailedToShowInvitationInbox_Delegate OnFailedToShowInvitationInbox;
    public static event OnQuickGameStarted_Delegate OnQuickGameStarted;
    public static event OnFailedToStartQuickGame_Delegate OnFailedToStartQuickGame;
    public static event OnPlayersInvitedToRoom_Delegate OnPlayersInvitedToRoom;
    public static event OnFailedToInvitePlayersToRoom_Delegate OnFailedToInvitePlayersToRoom;
    public static event OnConnectedToRoom_Delegate OnConnectedToRoom;
    public static event OnDisconnectedFromRoom_Delegate OnDisconnectedFromRoom;
    public static event OnPeerDeclined_Delegate OnPeerDeclined;
    public static event OnPeerInvitedToRoom_Delegate OnPeerInvitedToRoom;
    public static event OnPeerJoined_Delegate OnPeerJoined;
    public static event OnPeerLeft_Delegate OnPeerLeft;
    public static event OnPeersConnected_Delegate OnPeersConnected;
    public static event OnPeersDisconnected_Delegate OnPeersDisconnected;
    public static event OnP2PConnected_Delegate OnP2PConnected;
    public static event OnP2PDisconnected_Delegate OnP2PDisconnected;
    public static event OnRoomAutoMatching_Delegate OnRoomAutoMatching;
    public static event OnRoomConnecting_Delegate OnRoomConnecting;
    public static event OnGameReadyToStart_Delegate OnGameReadyToStart;
    public static event OnReliabeMessageBroadcasted_Delegate OnReliabeMessageBroadcasted;
    public static event OnFailedToBroadcastReliableMessage_Delegate OnFailedToBroadcastReliableMessage;
    public static event OnReliableMessageSent_Delegate OnReliableMessageSent;
    public static event OnFailedToSendReliableMessage_Delegate OnFailedToSendReliableMessage;
    public static event OnUnreliableMessageBroadcasted_Delegate OnUnreliableMessageBroadcasted;
    public static event OnFailedToBroadcastUnreliableMessage_Delegate OnFailedToBroadcastUnreliableMessage;
    public static event OnUnreliableMessageSent_Delegate OnUnreliableMessageSent;
    public static event OnFailedToSendUnreliableMessage_Delegate OnFailedToSendUnreliableMessage;
    public static event OnMessageReceived_Delegate OnMessageReceived;
    public static event OnDataSavedToCloud_Delegate OnDataSavedToCloud;
    public static event OnFailedToSaveDataToCloud_Delegate OnFailedToSaveDataToCloud;
    public static event OnDataLoadedFromCloud_Delegate OnDataLoadedFromCloud;
    public static event OnFailedToLoadDataFromCloud_Delegate OnFailedToLoadDataFromCloud;
    public static event OnCloudSaveConflictResolved_Delegate OnCloudSaveConflictResolved;
    public static event OnFailedToResolveCloudSaveConflict_Delegate OnFailedToResolveCloudSaveConflict;
    public static event OnSavedGameLoaded_Delegate OnSavedGameLoaded;
    public static event OnFailedToLoadSavedGame_Delegate OnFailedToLoadSavedGame;
    public static event OnGameSaved_Delegate OnGameSaved;
    public static event OnFailedToSaveGame_Delegate OnFailedToSaveGame;
#pragma warning restore 0067
    #endregion

    #region Listener registration
    private static GameObject listener;
    private static string listenerName;

    /// <summary>
    /// Registers the object that receives the service's answers under name and keeps it across
    /// scene loads; instanceFound turns true. An object handed in while instanceFound is already
    /// true is a duplicate: it is destroyed so that one listener stays.
    /// </summary>
    public static void RetainGameObject(ref bool instanceFound, GameObject gameObject, string name)
    {
        if (instanceFound)
        {
            Object.Destroy(gameObject);
            return;
        }
        instanceFound = true;
        listener = gameObject;
        listenerName = name;
        Object.DontDestroyOnLoad(gameObject);
        Debug.Log("GoogleGPGSAgent: listener " + listenerName + " registered on " + listener.name);
    }

    /// <summary>
    /// Hands the agent's debug setting to the caller. The stand-in has no settings of its own, so
    /// the caller's value is left as it is.
    /// </summary>
    public static void RetrieveDebugMode(ref bool debug)
    {
    }
    #endregion

    #region Raising (used by GoogleGPGS)
    internal static void TriggerInitializationCompletedEvent()
    {
        if (OnInitializationCompleted != null)
        {
            OnInitializationCompleted();
        }
    }

    internal static void TriggerUserLoggedInEvent()
    {
        if (OnUserLoggedIn != null)
        {
            OnUserLoggedIn();
        }
    }

    internal static void TriggerLeaderboardScoresLoadedEvent(string leaderboardId, List<GoogleScoreInfo> scores)
    {
        if (OnLeaderboardScoresLoaded != null)
        {
            OnLeaderboardScoresLoaded(leaderboardId, scores);
        }
    }

    internal static void TriggerAchievementsLoadedEvent(List<GoogleAchievementInfo> achievements)
    {
        if (OnAchievementsLoaded != null)
        {
            OnAchievementsLoaded(achievements);
        }
    }

    internal static void TriggerFailedToLoadAchievementsEvent(string err)
    {
        if (OnFailedToLoadAchievements != null)
        {
            OnFailedToLoadAchievements(err);
        }
    }

    internal static void TriggerLeaderboardsDismissedEvent()
    {
        if (OnLeaderboardsDismissed != null)
        {
            OnLeaderboardsDismissed();
        }
    }

    internal static void TriggerFailedToShowLeaderboardsEvent(string err)
    {
        if (OnFailedToShowLeaderboards != null)
        {
            OnFailedToShowLeaderboards(err);
        }
    }

    internal static void TriggerScoreSubmittedEvent(string leaderboardId)
    {
        if (OnScoreSubmitted != null)
        {
            OnScoreSubmitted(leaderboardId);
        }
    }

    internal static void TriggerFailedToSubmitScoreEvent(string leaderboardId, string err)
    {
        if (OnFailedToSubmitScore != null)
        {
            OnFailedToSubmitScore(leaderboardId, err);
        }
    }

    internal static void TriggerAchievementUnlockedEvent(string achievementId)
    {
        if (OnAchievementUnlocked != null)
        {
            OnAchievementUnlocked(achievementId);
        }
    }

    internal static void TriggerFailedToUnlockAchievementEvent(string achievementId, string err)
    {
        if (OnFailedToUnlockAchievement != null)
        {
            OnFailedToUnlockAchievement(achievementId, err);
        }
    }
    #endregion
}
