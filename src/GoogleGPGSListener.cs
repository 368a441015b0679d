/*
 * Receives the callbacks that GoogleGPGSAgent raises through its static events and writes a
 * readable trace of each one to DebugMessages. Awake keeps a single live copy through a static
 * flag, reads the debug mode and touches GoogleGPGS.Instance(). OnEnable and OnDisable then attach
 * and detach one handler per event. Every handler logs only while _debug is true. OnUserLoggedIn
 * is the one handler that also changes game state, and it does so whatever the debug mode.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Derives from MonoBehaviour so that Unity calls Awake, OnEnable and OnDisable on it. All the work
/// runs inside those calls and inside the event handlers; there is no per-frame Update.
/// </summary>
public class GoogleGPGSListener : MonoBehaviour
{	
	/// <summary>
	/// Starts as true and is passed by ref to GoogleGPGSAgent.RetrieveDebugMode in Awake, so the
	/// value the handlers read is whatever that call leaves here. If the call leaves it unchanged,
	/// logging stays on. When it is false, every handler skips its logging block entirely, and its
	/// arguments (lists, arrays, info objects) are never read.
	/// </summary>
	private bool _debug = true;
	
	/// <summary>
	/// Static, so one flag is shared by every GoogleGPGSListener in the process and outlives any
	/// single instance or scene. Awake reads it before doing anything. It is passed by ref to
	/// RetainGameObject, which is the only place in this class that can change it.
	/// </summary>
	private static bool _instanceFound = false;
	/// <summary>
	/// Runs once per component, before OnEnable on an enabled component. The order inside is: claim
	/// the single-instance flag and object, read the debug flag, then call GoogleGPGS.Instance().
	/// Because _debug is read before GoogleGPGS.Instance(), anything that call triggers
	/// synchronously finds the debug mode already set.
	/// </summary>
	void Awake()
	{
		// A second copy stops here, before the debug mode is read and before GoogleGPGS.Instance()
		// is called, so that setup runs at most once per session. It is disabled, so OnEnable
		// never subscribes it to the agent's events.
		if ( _instanceFound )
		{
			Debug.Log( "GoogleGPGSListener already initialized" );
			enabled = false;
			return;
		}
		
		// Passes the static flag by ref together with this component's GameObject and its runtime
		// type name. For this class, GetType().ToString() gives "GoogleGPGSListener"; a subclass
		// would pass its own name instead.
		GoogleGPGSAgent.RetainGameObject( ref _instanceFound, this.gameObject, this.GetType().ToString() );
		// Overwrites the default value of _debug through the ref parameter. This has to come
		// before any handler can run for the handlers to log as configured.
		GoogleGPGSAgent.RetrieveDebugMode( ref _debug );
		
		// The return value is discarded, so this line is there only for the effect of the call.
		GoogleGPGS.Instance();
	}
	
	#region === Subscribe to events ===
	/// <summary>
	/// Attaches every handler to its static event on GoogleGPGSAgent. Each += wraps the method
	/// together with this instance, so the agent's static events keep a reference to this component
	/// until OnDisable removes it. Every line here must have a matching -= line in OnDisable. A
	/// handler added here but not removed there would keep being called after the component is
	/// disabled or destroyed.
	/// </summary>
	void OnEnable ()
	{
		// Success and failure events are attached in pairs throughout. A caller of the agent
		// therefore sees exactly one of the pair logged for each outcome that the agent reports.
		GoogleGPGSAgent.OnInitializationCompleted += OnInitializationCompleted;
		GoogleGPGSAgent.OnInitializationFailed += OnInitializationFailed;
		
		GoogleGPGSAgent.OnUserLoggedIn += OnUserLoggedIn;
		GoogleGPGSAgent.OnUserFailedToLogIn += OnUserFailedToLogIn;
		GoogleGPGSAgent.OnUserLoggedOut += OnUserLoggedOut;
		
		GoogleGPGSAgent.OnUserInfoArrived += OnUserInfoArrived;
		GoogleGPGSAgent.OnFailedToGetUserInfo += OnFailedToGetUserInfo;
		
		GoogleGPGSAgent.OnLeaderboardMetadataLoaded += OnLeaderboardMetadataLoaded;
		GoogleGPGSAgent.OnFailedToLoadLeaderboardMetadata += OnFailedToLoadLeaderboardMetadata;
		GoogleGPGSAgent.OnLeaderboardScoresLoaded += OnLeaderboardScoresLoaded;
		GoogleGPGSAgent.OnFailedToLoadLeaderboardScores += OnFailedToLoadLeaderboardScores;
		GoogleGPGSAgent.OnCurrentPlayerLeaderboardScoreLoaded += OnCurrentPlayerLeaderboardScoreLoaded;
		GoogleGPGSAgent.OnFailedToLoadCurrentPlayerLeaderboardScore += OnFailedToLoadCurrentPlayerLeaderboardScore;
		
		GoogleGPGSAgent.OnAchievementsLoaded += OnAchievementsLoaded;
		GoogleGPGSAgent.OnFailedToLoadAchievements += OnFailedToLoadAchievements;

		GoogleGPGSAgent.OnLeaderboardsDismissed += OnLeaderboardsDismissed;
		GoogleGPGSAgent.OnFailedToShowLeaderboards += OnFailedToShowLeaderboards;
		
		GoogleGPGSAgent.OnAchievementsDismissed += OnAchievementsDismissed;
		GoogleGPGSAgent.OnFailedToShowAchievements += OnFailedToShowAchievements;
		
		GoogleGPGSAgent.OnScoreSubmitted += OnScoreSubmitted;
		GoogleGPGSAgent.OnFailedToSubmitScore += OnFailedToSubmitScore;
		
		GoogleGPGSAgent.OnAchievementUnlocked += OnAchievementUnlocked;
		GoogleGPGSAgent.OnFailedToUnlockAchievement += OnFailedToUnlockAchievement;
		GoogleGPGSAgent.OnAchievementIncremented += OnAchievementIncremented;
		GoogleGPGSAgent.OnFailedToIncrementAchievement += OnFailedToIncrementAchievement;

		GoogleGPGSAgent.OnInvitationReceived += OnInvitationReceived;
		GoogleGPGSAgent.OnInvitationAccepted += OnInvitationAccepted;
		GoogleGPGSAgent.OnInvitationDeclined += OnInvitationDeclined;
		GoogleGPGSAgent.OnInvitationRemoved += OnInvitationRemoved;
		GoogleGPGSAgent.OnInvitationInboxDismissed += OnInvitationInboxDismissed;
		GoogleGPGSAgent.OnFailedToShowInvitationInbox += OnFailedToShowInvitationInbox;
		
		GoogleGPGSAgent.OnQuickGameStarted += OnQuickGameStarted;
		GoogleGPGSAgent.OnFailedToStartQuickGame += OnFailedToStartQuickGame;
		GoogleGPGSAgent.OnPlayersInvitedToRoom += OnPlayersInvitedToRoom;
		GoogleGPGSAgent.OnFailedToInvitePlayersToRoom += OnFailedToInvitePlayersToRoom;
		GoogleGPGSAgent.OnConnectedToRoom += OnConnectedToRoom;
		GoogleGPGSAgent.OnDisconnectedFromRoom += OnDisconnectedFromRoom;
		GoogleGPGSAgent.OnPeerDeclined += OnPeerDeclined;
		GoogleGPGSAgent.OnPeerInvitedToRoom += OnPeerInvitedToRoom;
		GoogleGPGSAgent.OnPeerJoined += OnPeerJoined;
		GoogleGPGSAgent.OnPeerLeft += OnPeerLeft;
		GoogleGPGSAgent.OnPeersConnected += OnPeersConnected;
		GoogleGPGSAgent.OnPeersDisconnected += OnPeersDisconnected;
		GoogleGPGSAgent.OnP2PConnected += OnP2PConnected;
		GoogleGPGSAgent.OnP2PDisconnected += OnP2PDisconnected;
		GoogleGPGSAgent.OnRoomAutoMatching += OnRoomAutoMatching;
		GoogleGPGSAgent.OnRoomConnecting += OnRoomConnecting;
		GoogleGPGSAgent.OnGameReadyToStart += OnGameReadyToStart;
		
		// The event and handler names are used exactly as the agent declares them; the handler
		// name must match this event for the method group to bind.
		GoogleGPGSAgent.OnReliabeMessageBroadcasted += OnReliabeMessageBroadcasted;
		GoogleGPGSAgent.OnFailedToBroadcastReliableMessage += OnFailedToBroadcastReliableMessage;
		GoogleGPGSAgent.OnReliableMessageSent += OnReliableMessageSent;
		GoogleGPGSAgent.OnFailedToSendReliableMessage += OnFailedToSendReliableMessage;
		GoogleGPGSAgent.OnUnreliableMessageBroadcasted += OnUnreliableMessageBroadcasted;
		GoogleGPGSAgent.OnFailedToBroadcastUnreliableMessage += OnFailedToBroadcastUnreliableMessage;
		GoogleGPGSAgent.OnUnreliableMessageSent += OnUnreliableMessageSent;
		GoogleGPGSAgent.OnFailedToSendUnreliableMessage += OnFailedToSendUnreliableMessage;

		// Incoming messages arrive as a single event with no failure counterpart. That is why this
		// line stands alone among the room messaging subscriptions.
		GoogleGPGSAgent.OnMessageReceived += OnMessageReceived;
		
		GoogleGPGSAgent.OnDataSavedToCloud += OnDataSavedToCloud;
		GoogleGPGSAgent.OnFailedToSaveDataToCloud += OnFailedToSaveDataToCloud;
		GoogleGPGSAgent.OnDataLoadedFromCloud += OnDataLoadedFromCloud;
		GoogleGPGSAgent.OnFailedToLoadDataFromCloud += OnFailedToLoadDataFromCloud;
		GoogleGPGSAgent.OnCloudSaveConflictResolved += OnCloudSaveConflictResolved;
		GoogleGPGSAgent.OnFailedToResolveCloudSaveConflict += OnFailedToResolveCloudSaveConflict;
		
		GoogleGPGSAgent.OnSavedGameLoaded += OnSavedGameLoaded;
		GoogleGPGSAgent.OnFailedToLoadSavedGame += OnFailedToLoadSavedGame;
		GoogleGPGSAgent.OnGameSaved += OnGameSaved;
		GoogleGPGSAgent.OnFailedToSaveGame += OnFailedToSaveGame;
	}
	#endregion
	
	#region === Unsubscribe to events ===
	/// <summary>
	/// Detaches each handler that OnEnable attached, in the same grouping. Removing a delegate that
	/// is not in an event's invocation list does nothing in C#. This is why the method also runs
	/// harmlessly on a copy that was disabled in Awake before it ever subscribed.
	/// </summary>
	void OnDisable()
	{
		// A delegate built here from the same method and the same instance compares equal to the
		// one added in OnEnable, which is what lets -= find and remove it.
		GoogleGPGSAgent.OnInitializationCompleted -= OnInitializationCompleted;
		GoogleGPGSAgent.OnInitializationFailed -= OnInitializationFailed;
		
		GoogleGPGSAgent.OnUserLoggedIn -= OnUserLoggedIn;
		GoogleGPGSAgent.OnUserFailedToLogIn -= OnUserFailedToLogIn;
		GoogleGPGSAgent.OnUserLoggedOut -= OnUserLoggedOut;
		
		GoogleGPGSAgent.OnUserInfoArrived -= OnUserInfoArrived;
		GoogleGPGSAgent.OnFailedToGetUserInfo -= OnFailedToGetUserInfo;
		
		GoogleGPGSAgent.OnLeaderboardMetadataLoaded -= OnLeaderboardMetadataLoaded;
		GoogleGPGSAgent.OnFailedToLoadLeaderboardMetadata -= OnFailedToLoadLeaderboardMetadata;
		GoogleGPGSAgent.OnLeaderboardScoresLoaded -= OnLeaderboardScoresLoaded;
		GoogleGPGSAgent.OnFailedToLoadLeaderboardScores -= OnFailedToLoadLeaderboardScores;
		GoogleGPGSAgent.OnCurrentPlayerLeaderboardScoreLoaded -= OnCurrentPlayerLeaderboardScoreLoaded;
		GoogleGPGSAgent.OnFailedToLoadCurrentPlayerLeaderboardScore -= OnFailedToLoadCurrentPlayerLeaderboardScore;
		
		GoogleGPGSAgent.OnAchievementsLoaded -= OnAchievementsLoaded;
		GoogleGPGSAgent.OnFailedToLoadAchievements -= OnFailedToLoadAchievements;
		
		GoogleGPGSAgent.OnLeaderboardsDismissed -= OnLeaderboardsDismissed;
		GoogleGPGSAgent.OnFailedToShowLeaderboards -= OnFailedToShowLeaderboards;
		
		GoogleGPGSAgent.OnAchievementsDismissed -= OnAchievementsDismissed;
		GoogleGPGSAgent.OnFailedToShowAchievements -= OnFailedToShowAchievements;
		
		GoogleGPGSAgent.OnScoreSubmitted -= OnScoreSubmitted;
		GoogleGPGSAgent.OnFailedToSubmitScore -= OnFailedToSubmitScore;
		
		GoogleGPGSAgent.OnAchievementUnlocked -= OnAchievementUnlocked;
		GoogleGPGSAgent.OnFailedToUnlockAchievement -= OnFailedToUnlockAchievement;
		GoogleGPGSAgent.OnAchievementIncremented -= OnAchievementIncremented;
		GoogleGPGSAgent.OnFailedToIncrementAchievement -= OnFailedToIncrementAchievement;
		
		GoogleGPGSAgent.OnInvitationReceived -= OnInvitationReceived;
		GoogleGPGSAgent.OnInvitationAccepted -= OnInvitationAccepted;
		GoogleGPGSAgent.OnInvitationDeclined -= OnInvitationDeclined;
		GoogleGPGSAgent.OnInvitationRemoved -= OnInvitationRemoved;
		GoogleGPGSAgent.OnInvitationInboxDismissed -= OnInvitationInboxDismissed;
		GoogleGPGSAgent.OnFailedToShowInvitationInbox -= OnFailedToShowInvitationInbox;
		
		GoogleGPGSAgent.OnQuickGameStarted -= OnQuickGameStarted;
		GoogleGPGSAgent.OnFailedToStartQuickGame -= OnFailedToStartQuickGame;
		GoogleGPGSAgent.OnPlayersInvitedToRoom -= OnPlayersInvitedToRoom;
		GoogleGPGSAgent.OnFailedToInvitePlayersToRoom -= OnFailedToInvitePlayersToRoom;
		GoogleGPGSAgent.OnConnectedToRoom -= OnConnectedToRoom;
		GoogleGPGSAgent.OnDisconnectedFromRoom -= OnDisconnectedFromRoom;
		GoogleGPGSAgent.OnPeerDeclined -= OnPeerDeclined;
		GoogleGPGSAgent.OnPeerInvitedToRoom -= OnPeerInvitedToRoom;
		GoogleGPGSAgent.OnPeerJoined -= OnPeerJoined;
		GoogleGPGSAgent.OnPeerLeft -= OnPeerLeft;
		GoogleGPGSAgent.OnPeersConnected -= OnPeersConnected;
		GoogleGPGSAgent.OnPeersDisconnected -= OnPeersDisconnected;
		GoogleGPGSAgent.OnP2PConnected -= OnP2PConnected;
		GoogleGPGSAgent.OnP2PDisconnected -= OnP2PDisconnected;
		GoogleGPGSAgent.OnRoomAutoMatching -= OnRoomAutoMatching;
		GoogleGPGSAgent.OnRoomConnecting -= OnRoomConnecting;
		GoogleGPGSAgent.OnGameReadyToStart -= OnGameReadyToStart;
		
		GoogleGPGSAgent.OnReliabeMessageBroadcasted -= OnReliabeMessageBroadcasted;
		GoogleGPGSAgent.OnFailedToBroadcastReliableMessage -= OnFailedToBroadcastReliableMessage;
		GoogleGPGSAgent.OnReliableMessageSent -= OnReliableMessageSent;
		GoogleGPGSAgent.OnFailedToSendReliableMessage -= OnFailedToSendReliableMessage;
		GoogleGPGSAgent.OnUnreliableMessageBroadcasted -= OnUnreliableMessageBroadcasted;
		GoogleGPGSAgent.OnFailedToBroadcastUnreliableMessage -= OnFailedToBroadcastUnreliableMessage;
		GoogleGPGSAgent.OnUnreliableMessageSent -= OnUnreliableMessageSent;
		GoogleGPGSAgent.OnFailedToSendUnreliableMessage -= OnFailedToSendUnreliableMessage;
		
		GoogleGPGSAgent.OnMessageReceived -= OnMessageReceived;
		
		GoogleGPGSAgent.OnDataSavedToCloud -= OnDataSavedToCloud;
		GoogleGPGSAgent.OnFailedToSaveDataToCloud -= OnFailedToSaveDataToCloud;
		GoogleGPGSAgent.OnDataLoadedFromCloud -= OnDataLoadedFromCloud;
		GoogleGPGSAgent.OnFailedToLoadDataFromCloud -= OnFailedToLoadDataFromCloud;
		GoogleGPGSAgent.OnCloudSaveConflictResolved -= OnCloudSaveConflictResolved;
		GoogleGPGSAgent.OnFailedToResolveCloudSaveConflict -= OnFailedToResolveCloudSaveConflict;
		
		GoogleGPGSAgent.OnSavedGameLoaded -= OnSavedGameLoaded;
		GoogleGPGSAgent.OnFailedToLoadSavedGame -= OnFailedToLoadSavedGame;
		GoogleGPGSAgent.OnGameSaved -= OnGameSaved;
		GoogleGPGSAgent.OnFailedToSaveGame -= OnFailedToSaveGame;
	}
	#endregion
	
	#region === Events Catching ===
	/// <summary>
	/// Every log line starts with the runtime type name, then " - ", then the handler name and
	/// "Fired.". In this case the result is "GoogleGPGSListener - OnInitializationCompleted()
	/// Fired.".
	/// </summary>
	void OnInitializationCompleted ()
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnInitializationCompleted() Fired." );
		}
	}
	
	/// <summary>
	/// The error text is appended after "Error: " exactly as received. In C# string concatenation a
	/// null err adds nothing, so the line then simply ends after "Error: ".
	/// </summary>
	void OnInitializationFailed( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnInitializationFailed() Fired. Error: " + err );
		}
	}
	
	/// <summary>
	/// Unlike every other handler, this one does work outside the _debug check, so login has the
	/// same effect whether logging is on or off.
	/// </summary>
	void OnUserLoggedIn ()
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnUserLoggedIn() Fired." );
		}
		
		// The flag is set before CheckAchievement is called, so that call already sees
		// loginForAchievements as true. Swapping these two lines would run the check with the old
		// value still in place.
		GameManager.loginForAchievements = true;
        // Reached through the GameManager singleton on every login event. If the agent reports
        // more than one login in a session, the check runs again each time.
        GameManager.Instance.GetAchievementManager().CheckAchievement();
	}
	
	void OnUserFailedToLogIn( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnUserFailedToLogIn() Fired. Error: " + err );
		}
	}
	
	void OnUserLoggedOut ()
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnUserLoggedOut() Fired." );
		}
	}
	
	/// <summary>
	/// Writes every profile field of the player on one line, in a fixed order: id, userName, name
	/// parts, gender, email, locale, birthday, link, location fields, profilePicture. Fields are
	/// converted with string concatenation, so a null string field shows as an empty value after
	/// its "-&gt;".
	/// </summary>
	void OnUserInfoArrived( GooglePlayerInfo userInfo )
	{
		if ( _debug )
		{
			// The whole record is built as one concatenated string, so this produces a single
			// DebugMessages entry rather than one entry per field.
			DebugMessages.Write( this.GetType().ToString() + " - OnUserInfoArrived Fired. " +
				"id -> " + userInfo.id + 
				", userName -> " + userInfo.userName + 
				", firstName -> " + userInfo.firstName +
				", middleName -> " + userInfo.middleName +
				", lastName -> " + userInfo.lastName +
				", name -> " + userInfo.name +
				", gender -> " + userInfo.gender +
				", email -> " + userInfo.email +
				", locale -> " + userInfo.locale +
				", birthday -> " + userInfo.birthday +
				", link -> " + userInfo.link +
				", country -> " + userInfo.country +
				", state -> " + userInfo.state +
				", city -> " + userInfo.city +
				", profilePicture -> " + userInfo.profilePicture
			);
		}
	}
	
	void OnFailedToGetUserInfo( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToGetUserInfo() Fired. Error: " + err );
		}
	}
	
	/// <summary>
	/// The leaderboardId parameter is not written here. The id in the log comes from
	/// leaderboardInfo.leaderboardId, so the line shows what the info object carries.
	/// </summary>
	void OnLeaderboardMetadataLoaded( string leaderboardId, GoogleLeaderboardInfo leaderboardInfo )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnLeaderboardMetadataLoaded Fired. " +
				"leaderboardInfo.leaderboardId -> " + leaderboardInfo.leaderboardId + 
				", leaderboardInfo.displayName -> " + leaderboardInfo.displayName +
				", leaderboardInfo.iconImageUri -> " + leaderboardInfo.iconImageUri +
				", leaderboardInfo.scoreOrder -> " + leaderboardInfo.scoreOrder
			);
		}
	}
	
	void OnFailedToLoadLeaderboardMetadata( string leaderboardId, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToLoadLeaderboardMetadata() Fired. leaderboardId: " + leaderboardId + ", Error: " + err );
		}
	}
	
	/// <summary>
	/// Logs a header with the leaderboard id and scores.Count, then one line per entry. An empty
	/// list produces only the header, with a count of 0.
	/// </summary>
	void OnLeaderboardScoresLoaded( string leaderboardId, List<GoogleScoreInfo> scores )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnLeaderboardScoresLoaded Fired. leaderboardId: " + leaderboardId + ", scores.Count -> " + scores.Count);
			// Each entry line is prefixed by its index. With two scores, the output is the header,
			// then "scores[0]: ..." and "scores[1]: ...": three entries in all.
			for ( int i=0; i<scores.Count; ++i )
			{
				GoogleScoreInfo scoreInfo = scores[i];
				DebugMessages.Write( "scores[" + i + "]: playerId -> " + scoreInfo.playerId + ", displayName -> " + scoreInfo.displayName + ", displayRank -> " + scoreInfo.displayRank + ", displayScore -> " + scoreInfo.displayScore + ", rank -> " + scoreInfo.rank + ", rawScore -> " + scoreInfo.rawScore + ", scoreHolderIconImageUri -> " + scoreInfo.scoreHolderIconImageUri + ", scoreHolderHiResImageUri -> " + scoreInfo.scoreHolderHiResImageUri + ", timestampMillis -> " + scoreInfo.timestampMillis );
			}
		}
	}
	
	void OnFailedToLoadLeaderboardScores( string leaderboardId, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToLoadLeaderboardScores() Fired. leaderboardId: " + leaderboardId + ", Error: " + err );
		}
	}
	
	/// <summary>
	/// Logs the header first and the score details only when an object was supplied.
	/// </summary>
	void OnCurrentPlayerLeaderboardScoreLoaded( string leaderboardId, GoogleScoreInfo scoreInfo )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnCurrentPlayerLeaderboardScoreLoaded Fired. leaderboardId: " + leaderboardId + "." );
			// A null scoreInfo is allowed here: the header is still written and the detail line is
			// skipped. Other handlers in this class read their info objects without such a check.
			if ( scoreInfo != null )
			{
				DebugMessages.Write( "scoreInfo: playerId -> " + scoreInfo.playerId + ", displayName -> " + scoreInfo.displayName + ", displayRank -> " + scoreInfo.displayRank + ", displayScore -> " + scoreInfo.displayScore + ", rank -> " + scoreInfo.rank + ", rawScore -> " + scoreInfo.rawScore + ", scoreHolderIconImageUri -> " + scoreInfo.scoreHolderIconImageUri + ", scoreHolderHiResImageUri -> " + scoreInfo.scoreHolderHiResImageUri + ", timestampMillis -> " + scoreInfo.timestampMillis );
			}
		}
	}
	
	void OnFailedToLoadCurrentPlayerLeaderboardScore( string leaderboardId, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToLoadCurrentPlayerLeaderboardScore() Fired. leaderboardId: " + leaderboardId + ", Error: " + err );
		}
	}
	
	/// <summary>
	/// Logs the count and then one line per achievement, with both the formatted and the raw step
	/// values and the image URIs. An empty list logs the header alone.
	/// </summary>
	void OnAchievementsLoaded( List<GoogleAchievementInfo> achievements )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnAchievementsLoaded Fired. achievements.Count -> " + achievements.Count);
			// Indexes from 0 upward, so the last line printed for N achievements reads
			// "achievements[N-1]".
			for ( int i=0; i<achievements.Count; ++i )
			{
				GoogleAchievementInfo achievementInfo = achievements[i];
				DebugMessages.Write( "achievements[" + i + "]: achievementId -> " + achievementInfo.achievementId + ", name -> " + achievementInfo.name + ", description -> " + achievementInfo.description + ", type -> " + achievementInfo.type + ", state -> " + achievementInfo.state + ", formattedTotalSteps -> " + achievementInfo.formattedTotalSteps + ", formattedCurrentSteps -> " + achievementInfo.formattedCurrentSteps + ", totalSteps -> " + achievementInfo.totalSteps + ", currentSteps -> " + achievementInfo.currentSteps  + ", playerId -> " + achievementInfo.playerId  + ", unlockedImageUri -> " + achievementInfo.unlockedImageUri  + ", revealedImageUri -> " + achievementInfo.revealedImageUri  + ", lastUpdatedTimestamp -> " + achievementInfo.lastUpdatedTimestamp);
			}
		}
	}
	
	void OnFailedToLoadAchievements( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToLoadAchievements() Fired. Error: " + err );
		}
	}
	
	/// <summary>
	/// Dismissal handlers take no arguments; only the fact that the screen closed is logged.
	/// </summary>
	void OnLeaderboardsDismissed()
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnLeaderboardsDismissed() Fired." );
		}
	}
	
	void OnFailedToShowLeaderboards( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToShowLeaderboards() Fired. Error: " + err );
		}
	}
	
	void OnAchievementsDismissed()
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnAchievementsDismissed() Fired." );
		}
	}
	
	void OnFailedToShowAchievements( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToShowAchievements() Fired. Error: " + err );
		}
	}
	
	/// <summary>
	/// Only the leaderboard id is reported on success. The submitted score value is not part of
	/// this event's arguments.
	/// </summary>
	void OnScoreSubmitted( string leaderboardId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnScoreSubmitted() Fired. leaderboardId: " + leaderboardId );
		}
	}
	
	void OnFailedToSubmitScore( string leaderboardId, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToSubmitScore() Fired. leaderboardId: " + leaderboardId + ", Error: " + err );
		}
	}
	
	/// <summary>
	/// The id is logged with the label "achievementId:" to match the failure handler below, so a
	/// success and a failure for the same id can be lined up in the log.
	/// </summary>
	void OnAchievementUnlocked( string achievementId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnAchievementUnlocked Fired. achievementId: " + achievementId );
		}
	}
	
	void OnFailedToUnlockAchievement( string achievementId, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToUnlockAchievement() Fired. achievementId: " + achievementId + ", Error: " + err );
		}
	}
	
	void OnAchievementIncremented( string achievementId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnAchievementIncremented() Fired. achievementId: " + achievementId );
		}
	}
	
	void OnFailedToIncrementAchievement( string achievementId, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToIncrementAchievement() Fired. achievementId: " + achievementId + ", Error: " + err );
		}
	}
	
	/// <summary>
	/// All three invitation values are logged on one line, so the invitation id and the inviter's
	/// participant id stay together. They can then be matched with later accepted, declined or
	/// removed events.
	/// </summary>
	void OnInvitationReceived( string invitationId, string inviterName, string inviterParticipantId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnInvitationReceived() Fired. invitationId -> " + invitationId + ", inviterName -> " + inviterName + ", inviterParticipantId -> " + inviterParticipantId );
		}
	}
	
	void OnInvitationAccepted( string inviterParticipantId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnInvitationAccepted() Fired. inviterParticipantId: " + inviterParticipantId );
		}
	}
	
	void OnInvitationDeclined( string inviterParticipantId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnInvitationDeclined() Fired. inviterParticipantId: " + inviterParticipantId );
		}
	}
	
	void OnInvitationRemoved( string invitationId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnInvitationRemoved() Fired. invitationId: " + invitationId );
		}
	}
	
	void OnInvitationInboxDismissed()
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnInvitationInboxDismissed() Fired." );
		}
	}
	
	void OnFailedToShowInvitationInbox( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToShowInvitationInbox() Fired. Error: " + err );
		}
	}
	
	void OnQuickGameStarted()
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnQuickGameStarted() Fired." );
		}
	}
	
	void OnFailedToStartQuickGame( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToStartQuickGame() Fired. Error: " + err );
		}
	}
	
	/// <summary>
	/// Invitees are plain strings, logged one per line after the count. For three invitees, four
	/// entries are written.
	/// </summary>
	void OnPlayersInvitedToRoom( List<string> invitees )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnPlayersInvitedToRoom Fired. invitees.Count -> " + invitees.Count);
			// Strings are written as they are, with no formatting beyond the index prefix.
			for ( int i=0; i<invitees.Count; ++i )
			{
				DebugMessages.Write( "invitees[" + i + "]: " + invitees[i] );
			}
		}
	}
	
	void OnFailedToInvitePlayersToRoom( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToInvitePlayersToRoom() Fired. Error: " + err );
		}
	}
	
	/// <summary>
	/// Room handlers that receive a participant list log the room id and count, then one line per
	/// participant with its status and isConnected value. OnDisconnectedFromRoom,
	/// OnRoomAutoMatching and OnRoomConnecting repeat this same line format.
	/// </summary>
	void OnConnectedToRoom( string roomId, List<GoogleParticipant> participants )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnConnectedToRoom Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count);
			for ( int i=0; i<participants.Count; ++i )
			{
				GoogleParticipant participant = participants[i];
				DebugMessages.Write( "participants[" + i + "]: participantId -> " + participant.participantId + ", displayName -> " + participant.displayName + ", status -> " + participant.status + ", iconImageUri -> " + participant.iconImageUri + ", hiResImageUri -> " + participant.hiResImageUri + ", isConnected -> " + participant.isConnected);
			}
		}
	}
	
	void OnDisconnectedFromRoom( string roomId, List<GoogleParticipant> participants )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnDisconnectedFromRoom Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count);
			for ( int i=0; i<participants.Count; ++i )
			{
				GoogleParticipant participant = participants[i];
				DebugMessages.Write( "participants[" + i + "]: participantId -> " + participant.participantId + ", displayName -> " + participant.displayName + ", status -> " + participant.status + ", iconImageUri -> " + participant.iconImageUri + ", hiResImageUri -> " + participant.hiResImageUri + ", isConnected -> " + participant.isConnected);
			}
		}
	}
	
	/// <summary>
	/// The peer handlers share one layout: a header carrying both counts, then every participant,
	/// then every peer id. With 3 participants and 1 peer this writes 1 + 3 + 1 = 5 entries.
	/// OnPeerInvitedToRoom, OnPeerJoined, OnPeerLeft, OnPeersConnected and OnPeersDisconnected use
	/// the same layout.
	/// </summary>
	void OnPeerDeclined( string roomId, List<GoogleParticipant> participants, List<string> peers )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnPeerDeclined Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count + ", peers.Count -> " + peers.Count);
			// Participants are always listed before peers. Reading the log, the full room roster
			// therefore comes first, and the peers this event is about come after it.
			for ( int i=0; i<participants.Count; ++i )
			{
				GoogleParticipant participant = participants[i];
				DebugMessages.Write( "participants[" + i + "]: participantId -> " + participant.participantId + ", displayName -> " + participant.displayName + ", status -> " + participant.status + ", iconImageUri -> " + participant.iconImageUri + ", hiResImageUri -> " + participant.hiResImageUri + ", isConnected -> " + participant.isConnected);
			}
			// A separate loop with its own index, so peer numbering restarts at 0 after the
			// participants.
			for ( int i=0; i<peers.Count; ++i )
			{
				DebugMessages.Write( "peers[" + i + "]: " + peers[i] );
			}
		}
	}
	
	void OnPeerInvitedToRoom( string roomId, List<GoogleParticipant> participants, List<string> peers )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnPeerInvitedToRoom Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count + ", peers.Count -> " + peers.Count);
			for ( int i=0; i<participants.Count; ++i )
			{
				GoogleParticipant participant = participants[i];
				DebugMessages.Write( "participants[" + i + "]: participantId -> " + participant.participantId + ", displayName -> " + participant.displayName + ", status -> " + participant.status + ", iconImageUri -> " + participant.iconImageUri + ", hiResImageUri -> " + participant.hiResImageUri + ", isConnected -> " + participant.isConnected);
			}
			for ( int i=0; i<peers.Count; ++i )
			{
				DebugMessages.Write( "peers[" + i + "]: " + peers[i] );
			}
		}
	}
	
	void OnPeerJoined( string roomId, List<GoogleParticipant> participants, List<string> peers )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnPeerJoined Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count + ", peers.Count -> " + peers.Count);
			for ( int i=0; i<participants.Count; ++i )
			{
				GoogleParticipant participant = participants[i];
				DebugMessages.Write( "participants[" + i + "]: participantId -> " + participant.participantId + ", displayName -> " + participant.displayName + ", status -> " + participant.status + ", iconImageUri -> " + participant.iconImageUri + ", hiResImageUri -> " + participant.hiResImageUri + ", isConnected -> " + participant.isConnected);
			}
			for ( int i=0; i<peers.Count; ++i )
			{
				DebugMessages.Write( "peers[" + i + "]: " + peers[i] );
			}
		}
	}
	
	void OnPeerLeft( string roomId, List<GoogleParticipant> participants, List<string> peers )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnPeerLeft Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count + ", peers.Count -> " + peers.Count);
			for ( int i=0; i<participants.Count; ++i )
			{
				GoogleParticipant participant = participants[i];
				DebugMessages.Write( "participants[" + i + "]: participantId -> " + participant.participantId + ", displayName -> " + participant.displayName + ", status -> " + participant.status + ", iconImageUri -> " + participant.iconImageUri + ", hiResImageUri -> " + participant.hiResImageUri + ", isConnected -> " + participant.isConnected);
			}
			for ( int i=0; i<peers.Count; ++i )
			{
				DebugMessages.Write( "peers[" + i + "]: " + peers[i] );
			}
		}
	}
	
	void OnPeersConnected( string roomId, List<GoogleParticipant> participants, List<string> peers )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnPeersConnected Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count + ", peers.Count -> " + peers.Count);
			for ( int i=0; i<participants.Count; ++i )
			{
				GoogleParticipant participant = participants[i];
				DebugMessages.Write( "participants[" + i + "]: participantId -> " + participant.participantId + ", displayName -> " + participant.displayName + ", status -> " + participant.status + ", iconImageUri -> " + participant.iconImageUri + ", hiResImageUri -> " + participant.hiResImageUri + ", isConnected -> " + participant.isConnected);
			}
			for ( int i=0; i<peers.Count; ++i )
			{
				DebugMessages.Write( "peers[" + i + "]: " + peers[i] );
			}
		}
	}
	
	void OnPeersDisconnected( string roomId, List<GoogleParticipant> participants, List<string> peers )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnPeersDisconnected Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count + ", peers.Count -> " + peers.Count);
			for ( int i=0; i<participants.Count; ++i )
			{
				GoogleParticipant participant = participants[i];
				DebugMessages.Write( "participants[" + i + "]: participantId -> " + participant.participantId + ", displayName -> " + participant.displayName + ", status -> " + participant.status + ", iconImageUri -> " + participant.iconImageUri + ", hiResImageUri -> " + participant.hiResImageUri + ", isConnected -> " + participant.isConnected);
			}
			for ( int i=0; i<peers.Count; ++i )
			{
				DebugMessages.Write( "peers[" + i + "]: " + peers[i] );
			}
		}
	}
	
	/// <summary>
	/// Direct peer connection events carry only the peer's participant id, with no room id or
	/// participant list.
	/// </summary>
	void OnP2PConnected( string peerParticipantId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnP2PConnected() Fired. peerParticipantId: " + peerParticipantId );
		}
	}
	
	void OnP2PDisconnected( string peerParticipantId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnP2PDisconnected() Fired. peerParticipantId: " + peerParticipantId );
		}
	}
	
	/// <summary>
	/// Uses the same participant line format as OnConnectedToRoom, so the state of a room can be
	/// compared across its auto matching, connecting and connected stages.
	/// </summary>
	void OnRoomAutoMatching( string roomId, List<GoogleParticipant> participants )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnRoomAutoMatching Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count);
			for ( int i=0; i<participants.Count; ++i )
			{
				GoogleParticipant participant = participants[i];
				DebugMessages.Write( "participants[" + i + "]: participantId -> " + participant.participantId + ", displayName -> " + participant.displayName + ", status -> " + participant.status + ", iconImageUri -> " + participant.iconImageUri + ", hiResImageUri -> " + participant.hiResImageUri + ", isConnected -> " + participant.isConnected);
			}
		}
	}
	
	void OnRoomConnecting( string roomId, List<GoogleParticipant> participants )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnRoomConnecting Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count);
			for ( int i=0; i<participants.Count; ++i )
			{
				GoogleParticipant participant = participants[i];
				DebugMessages.Write( "participants[" + i + "]: participantId -> " + participant.participantId + ", displayName -> " + participant.displayName + ", status -> " + participant.status + ", iconImageUri -> " + participant.iconImageUri + ", hiResImageUri -> " + participant.hiResImageUri + ", isConnected -> " + participant.isConnected);
			}
		}
	}
	
	/// <summary>
	/// No arguments; only the moment the room reports ready is recorded.
	/// </summary>
	void OnGameReadyToStart()
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnGameReadyToStart() Fired." );
		}
	}
	
	/// <summary>
	/// Broadcast success reports only the room id. No recipient list is passed to it, unlike
	/// OnUnreliableMessageSent.
	/// </summary>
	void OnReliabeMessageBroadcasted( string roomId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnReliabeMessageBroadcasted() Fired. roomId: " + roomId );
		}
	}
	
	void OnFailedToBroadcastReliableMessage( string roomId, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToBroadcastReliableMessage() Fired. roomId: " + roomId + ", Error: " + err );
		}
	}
	
	/// <summary>
	/// A reliable send names a single recipient id, while the unreliable sent event below receives
	/// a list of recipient ids.
	/// </summary>
	void OnReliableMessageSent( string roomId, string recipientParticipantId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnReliableMessageSent() Fired. roomId: " + roomId + ", recipientParticipantId: " + recipientParticipantId );
		}
	}
	
	void OnFailedToSendReliableMessage( string roomId, string recipientParticipantId, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToSendReliableMessage() Fired. roomId: " + roomId + ", recipientParticipantId: " + recipientParticipantId + ", Error: " + err);
		}
	}
	
	void OnUnreliableMessageBroadcasted( string roomId )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnUnreliableMessageBroadcasted() Fired. roomId: " + roomId );
		}
	}
	
	void OnFailedToBroadcastUnreliableMessage( string roomId, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToBroadcastUnreliableMessage() Fired. roomId: " + roomId + ", Error: " + err );
		}
	}

	/// <summary>
	/// Logs the room id and recipient count on the header line, then each recipient id on its own
	/// indexed line.
	/// </summary>
	void OnUnreliableMessageSent( string roomId, List<string> recipientParticipantIds )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnUnreliableMessageSent() Fired. roomId: " + roomId + ", recipientParticipantIds.Count: " + recipientParticipantIds.Count );
			for ( int i=0; i<recipientParticipantIds.Count; ++i )
			{
				DebugMessages.Write( "recipientParticipantIds[" + i + "]: " + recipientParticipantIds[i] );
			}
		}
	}
	
	/// <summary>
	/// Same layout as OnUnreliableMessageSent, with the error text appended to the header line, so
	/// the recipients are listed after the error.
	/// </summary>
	void OnFailedToSendUnreliableMessage( string roomId, List<string> recipientParticipantIds, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToSendUnreliableMessage() Fired. roomId: " + roomId + ", recipientParticipantIds.Count: " + recipientParticipantIds.Count + ", Error: " + err );
			for ( int i=0; i<recipientParticipantIds.Count; ++i )
			{
				DebugMessages.Write( "recipientParticipantIds[" + i + "]: " + recipientParticipantIds[i] );
			}
		}
	}
	
	/// <summary>
	/// Only the sender and the length of the payload are logged, never the bytes themselves. A
	/// 12-byte message shows as "messageData.Length: 12".
	/// </summary>
	void OnMessageReceived( string senderParticipantId, byte[] messageData )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnMessageReceived() Fired. senderParticipantId: " + senderParticipantId + ", messageData.Length: " + messageData.Length );
		}
	}
	
	/// <summary>
	/// Writes six entries: the stateKey parameter, then five fields of the result. Printing both
	/// the parameter and result.stateKey puts the two side by side in the log.
	/// </summary>
	void OnDataSavedToCloud( int stateKey, CloudDataResult result )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnDataSavedToCloud() Fired. stateKey: " + stateKey);
			// Each result field goes to its own DebugMessages entry, prefixed with
			// "dataSavedResult.", to tell it apart from the load handler's "dataLoadedResult."
			// lines.
			DebugMessages.Write( "dataSavedResult.stateKey -> " + result.stateKey );
			DebugMessages.Write( "dataSavedResult.hasConflict -> " + result.hasConflict );
			// Only the lengths of localData and serverData are printed, so this branch reads
			// Length on both arrays and needs both to be non-null.
			DebugMessages.Write( "dataSavedResult.localData.Length -> " + result.localData.Length );
			DebugMessages.Write( "dataSavedResult.serverData.Length -> " + result.serverData.Length );
			DebugMessages.Write( "dataSavedResult.resolvedVersion -> " + result.resolvedVersion );
		}
	}
	
	void OnFailedToSaveDataToCloud( int stateKey, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToSaveDataToCloud() Fired. stateKey: " + stateKey + ", Error: " + err );
		}
	}
	
	/// <summary>
	/// Mirrors OnDataSavedToCloud field for field. The only difference is the "dataLoadedResult."
	/// prefix, and it likewise reads the Length of both data arrays.
	/// </summary>
	void OnDataLoadedFromCloud( int stateKey, CloudDataResult result )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnDataLoadedFromCloud() Fired. stateKey: " + stateKey);
			DebugMessages.Write( "dataLoadedResult.stateKey -> " + result.stateKey );
			DebugMessages.Write( "dataLoadedResult.hasConflict -> " + result.hasConflict );
			DebugMessages.Write( "dataLoadedResult.localData.Length -> " + result.localData.Length );
			DebugMessages.Write( "dataLoadedResult.serverData.Length -> " + result.serverData.Length );
			DebugMessages.Write( "dataLoadedResult.resolvedVersion -> " + result.resolvedVersion );
		}
	}
	
	void OnFailedToLoadDataFromCloud( int stateKey, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToLoadDataFromCloud() Fired. stateKey: " + stateKey + ", Error: " + err );
		}
	}
	
	/// <summary>
	/// Logs the state key and the resolved version string on one line; no data payload is passed to
	/// this event.
	/// </summary>
	void OnCloudSaveConflictResolved( int stateKey, string resolvedVersion )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnCloudSaveConflictResolved() Fired. stateKey: " + stateKey
				+ ", resolvedVersion: " + resolvedVersion );
		}
	}
	
	/// <summary>
	/// Keeps the same field order as the success handler and appends the error last, so the two
	/// lines for one state key read the same way.
	/// </summary>
	void OnFailedToResolveCloudSaveConflict( int stateKey, string resolvedVersion, string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToResolveCloudSaveConflict() Fired. stateKey: " + stateKey
				+ ", resolvedVersion: " + resolvedVersion
				+ ", Error: " + err);
		}
	}
	
	/// <summary>
	/// Only the size of the loaded save is logged, for example "gameData.Length: 256", not its
	/// contents.
	/// </summary>
	void OnSavedGameLoaded( byte[] gameData )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnSavedGameLoaded() Fired. gameData.Length: " + gameData.Length );
		}
	}
	
	void OnFailedToLoadSavedGame( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToLoadSavedGame() Fired. Error: " + err );
		}
	}
	
	/// <summary>
	/// Takes no arguments, so the log records only that a save finished, not what was saved.
	/// </summary>
	void OnGameSaved()
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnGameSaved() Fired." );
		}
	}
	
	/// <summary>
	/// Failure counterpart of OnGameSaved; the error text is the only detail available to log.
	/// </summary>
	void OnFailedToSaveGame( string err )
	{
		if ( _debug )
		{
			DebugMessages.Write( this.GetType().ToString() + " - OnFailedToSaveGame() Fired. Error: " + err );
		}
	}
	#endregion
}
