/*
 * Static helpers that decide whether the social UI should appear, what label a friend's presence
 * shows, and what the local player is doing in matchmaking. Two tables drive labels:
 * SocialStatusLookup gives each presence status a base localization key, and only Online links
 * SubstatusLabels_Online for finer rich-status keys, which GetConnectionStatusLabel checks in that
 * order. DoesSocialSystemExist checks preferences and fingerprint support, and
 * ShouldDisplaySocialSystem adds scene and provider-state checks on top of it. The IsPlayer
 * methods read MatchmakingProvider.Current and answer false when the provider or its current
 * request is null. SocialExtensions sorts ISocialProvider states into initialized and active.
 */
using cardinal;
using cardinal.account;
using cardinal.preferences;
using cardinal.src.social.provider;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.ids;
using solnerex.core.matchmaking;
using solnerex.core.session;
using cardinal.src.social.data;
using cardinal.src.matchMaking.commands;

namespace cardinal.src.social {
	public static class SocialUtil {
		public const int MAX_FRIENDS_ALLOWED = 150;

		public const int TALDENO_SESSION_CODES_SUCCESS = 16000;
		/// <summary>
		/// Private variants share keys with their public counterparts, e.g. PrivateBattling and
		/// Battling both give "social.userstatus.vsmatch", so the label alone does not show whether
		/// a match is private. InQueue maps to the plain online key.
		/// </summary>
		public static Dictionary<RichStatus, string> SubstatusLabels_Online = new Dictionary<RichStatus, string> {
			{RichStatus.DraftingAVersusArenaDeck, "social.userstatus.drafting.versusdeck"},
			{RichStatus.DraftingASoloArenaDeck, "social.userstatus.drafting.solodeck"},
			{RichStatus.BattlingInVersusArena, "social.userstatus.battling.versusarena"},
			{RichStatus.BattlingInSoloArena, "social.userstatus.battling.soloarena"},
			{RichStatus.InMatch, "social.userstatus.inmatch"},
			{RichStatus.InStore, "social.userstatus.instore"},
			{RichStatus.Practicing, "social.userstatus.practicing"},
			{RichStatus.InQueue, "social.userstatus.online"},
			{RichStatus.Battling, "social.userstatus.vsmatch"},
			{RichStatus.LoggingIn, "social.userstatus.loggingin"},
			{RichStatus.Rewards, "social.userstatus.rewards"},
			{RichStatus.WatchingMovie, "social.userstatus.watchingmovie"},

			{RichStatus.ObservingAMatch, "social.userstatus.observingamatch"},
			{RichStatus.ObservingABattle, "social.userstatus.observingaversusmatch"},
			{RichStatus.ObservingABattleInSoloArena, "social.userstatus.observingaarenamatch"},
			{RichStatus.ObservingABattleInVersusArena, "social.userstatus.observingapvparenamatch"},
			{RichStatus.ObservingAPracticeMatch, "social.userstatus.observingapracticematch"},

			{RichStatus.PrivateBattlingInVersusArena, "social.userstatus.battling.versusarena"},
			{RichStatus.PrivateBattlingInSoloArena, "social.userstatus.battling.soloarena"},
			{RichStatus.PrivateBattling, "social.userstatus.vsmatch"},
			{RichStatus.PrivateInMatch, "social.userstatus.inmatch"},

			{RichStatus.BattlingInGauntlet, "social.userstatus.battling.gauntlet"},
			{RichStatus.PrivateBattlingInGauntlet, "social.userstatus.battling.gauntlet"},

			{RichStatus.ObservingABattleInGauntlet, "social.userstatus.observingabattleingauntlet"},

			{RichStatus.BattlingInAStoryMatch, "social.userstatus.battlinginastorymatch"},
			{RichStatus.ObservingAStoryMatch , "social.userstatus.observingastorymatch"},

			{RichStatus.PrivateBattlingInAStoryMatch, "social.userstatus.battlinginastorymatch"}

		};

		/// <summary>
		/// Only Online carries SubStatusLabels; DoNotDisturb, Idle and Offline show their base key
		/// whatever the rich status, and a presence value missing here gets an empty label.
		/// </summary>
		public static Dictionary<Friend.FriendPresenceStatus, LabelForSocialStatus> SocialStatusLookup = new Dictionary<Friend.FriendPresenceStatus, LabelForSocialStatus>() {
			{Friend.FriendPresenceStatus.DoNotDisturb, 
				new LabelForSocialStatus(){
				Status = Friend.FriendPresenceStatus.DoNotDisturb,
				LocalizationKey = "social.userstatus.donotdisturb",
			} },
			{Friend.FriendPresenceStatus.Idle, 
				new LabelForSocialStatus(){
				Status = Friend.FriendPresenceStatus.Idle,
				LocalizationKey = "social.userstatus.idle",
			} },
			{Friend.FriendPresenceStatus.Offline, 
				new LabelForSocialStatus(){
				Status = Friend.FriendPresenceStatus.Offline,
				LocalizationKey = "social.userstatus.offline",
			} },

			{Friend.FriendPresenceStatus.Online, 
				new LabelForSocialStatus(){
				Status = Friend.FriendPresenceStatus.Online,
				LocalizationKey = "social.userstatus.online",
				SubStatusLabels = SubstatusLabels_Online,
			} }

		};

		/// <summary>
		/// All three checks must pass: ForceDigest on or ShowSocial off turns social off before the
		/// fingerprint check is reached.
		/// </summary>
		public static bool DoesSocialSystemExist() {
			if ((bool)Prefs.ForceDigest) {
				return false;
			}

			if (!(bool)Prefs.ShowSocial) {
				return false;
			}

			if (!TALDENOSocialFingerprintUtil.CanFingerprintBeCalculated()) {
				return false;
			}

			return true;
		}

		// visible for testing
		internal static bool ShouldDisplaySocialSystem(ISocialProvider socialProvider = null) {
			// A provider passed in is used as given; a null argument falls back to a Finder
			// lookup. The checks run in order: existence, provider lookup, endorser rejection or
			// movie scene, scene model, then provider state.
			if (!DoesSocialSystemExist()) {
				return false;
			}

			if (socialProvider == null && !Finder.TryFind(out socialProvider)) {
				// not like we can continue without this method
				return false;
			}

			// Uses the active Unity scene name, separate from the SceneChangeModel scene checked
			// below.
			if (socialProvider.RejectedByEndorsers || SceneManager.GetActiveScene().name == "Movie") {

				//we got a sneaky state that's causing issues
				return false;
			}

			// Hidden in Foyer, Purgatory, Login and Loading; every other scene falls through to
			// the provider-state check. FindOrThrow throws if no SceneChangeModel is registered.
			switch (Finder.FindOrThrow<SceneChangeModel>().CurrentScene) {
				case SceneName.Foyer:
				case SceneName.Purgatory:
				case SceneName.Login:
				case SceneName.Loading:
					return false;
			}


			// Only Uninitialized and IntroLocked hide the UI; a state not listed here throws
			// ArgumentOutOfRangeException.
			switch (socialProvider.CurrentState) {

				case SocialProviderState.Uninitialized:
				case SocialProviderState.IntroLocked:
					return false;
				
				case SocialProviderState.InitError: // some bugs could be an InitError but the engine still works fine
				case SocialProviderState.Active:
				case SocialProviderState.BulwarkClosed:
				case SocialProviderState.Disabled:
					return true;

				default:
					throw new ArgumentOutOfRangeException(socialProvider.CurrentState.ToString());
			}
		}

		/// <summary>
		/// Being in the "Match" Unity scene is enough, even with a null provider; otherwise only
		/// InMatch or InTeardown on the current request count.
		/// </summary>
		public static bool IsPlayerCurrentlyInMatch(MatchmakingProvider matchmakingProvider) {
			if (SceneManager.GetActiveScene().name == "Match") {
				return true; // They are literally on the playmat and can't log out, ergo PvP or Bot or Whatever.
			}

			if (matchmakingProvider == null) {
				return false;
			}

			if (matchmakingProvider.Current == null) {
				return false;
			}

			switch (matchmakingProvider.Current.Status) {
				case Statuses.InMatch:
				case Statuses.InTeardown:
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// Uses the same two statuses as ChallengeFriendToMatch.WaitingInQueue.
		/// </summary>
		public static bool IsPlayerCurrentlyWaitingInQueue(MatchmakingProvider matchmakingProvider) {
			if (matchmakingProvider == null) {
				return false;
			}

			if (matchmakingProvider.Current == null) {
				return false;
			}

			switch (matchmakingProvider.Current.Status) {
				case Statuses.WaitingForMatch:
				case Statuses.AwaitingSetup:
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// True only when a HydraMatchData is registered, the current request is active and neither
		/// player ID equals the logged-in account, that is, the player is watching a match between
		/// two other accounts.
		/// </summary>
		public static bool IsPlayerCurrentlyObservingAMatch(MatchmakingProvider matchmakingProvider) {
			HydraMatchData matchData = null;
			if (matchmakingProvider == null) {
				return false;
			}

			if (matchmakingProvider.Current == null) {
				return false;
			}

			bool didFindMatch = Finder.TryFind(out matchData);

			if (didFindMatch) {
				AccountID loggedInAccountID = solnerex.core.account.AccountProvider.Find().Account.AccountID;
				return matchmakingProvider.Current.IsActive && matchData.Player1AccountID != loggedInAccountID && matchData.Player2AccountID != loggedInAccountID;
			} else {
				return false;
			}
		}

		/// <summary>
		/// The match counts as private when the current request's GameID, as a string, equals the
		/// game ID stored in Prefs.ObservableStatusSet.
		/// </summary>
		public static bool IsPlayerMatchPrivate(MatchmakingProvider matchmakingProvider) {
			if (matchmakingProvider == null) {
				return false;
			}

			if (matchmakingProvider.Current == null) {
				return false;
			}

			string observableGameID = Prefs.ObservableStatusSet.Get();

			return matchmakingProvider.Current.GameID.ToString() == observableGameID;
		}

		public static bool IsPlayerCurrentlyInStore(SceneChangeModel sceneChangeModel) {
			return sceneChangeModel.CurrentScene == SceneName.Store;
		}

		public static bool IsPlayerCurrentlyOnPlaymatScene(SceneChangeModel sceneChangeModel) {
			return sceneChangeModel.CurrentScene == SceneName.Match;
		}

		/// <summary>
		/// A missing provider, or one still Uninitialized or in InitError, gives false, so a check
		/// made before the block list is ready reports the user as not blocked. Otherwise it scans
		/// CurrentBlockedUsers with Equals.
		/// </summary>
		public static bool isBlockedUser(BEAMID blockedFriend) {
			// incase we have bad data somehow
			if (blockedFriend == null) { return false; }

			var socProvider = Finder.TryFind<ISocialProvider>();
			if (socProvider == null || !socProvider.IsInitialized()) {
				return false;
			}

			foreach (var blockedUser in socProvider.CurrentBlockedUsers) {
				if (blockedUser.AccountID.Equals(blockedFriend)) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Expects a shape like {"response": {"session_id": "..."}}; if any level is missing the
		/// result is null. The casts throw if "response" is not a string-keyed dictionary or
		/// session_id is not a string.
		/// </summary>
		public static string GetSessionIDFromTALDENOFriendResponse(IDictionary<string, object> friendResponse) {
			if (friendResponse == null) {
				return null;
			}

			if (!friendResponse.ContainsKey("response")) {
				return null;
			}

			IDictionary<string, object> response = (IDictionary<string, object>)friendResponse["response"];

			if (response == null || !response.ContainsKey("session_id")) {
				return null;
			}

			return (string)response["session_id"];
		}

		/// <summary>
		/// Example: Online with InStore gives "social.userstatus.instore"; Online with a rich
		/// status missing from the table, or Idle with any rich status, gives the base key, such as
		/// "social.userstatus.idle".
		/// </summary>
		public static string GetConnectionStatusLabel(Friend.FriendPresenceStatus status, RichStatus richStatus) {

			if (!SocialStatusLookup.ContainsKey(status)) {
				Debug.LogWarningFormat("Warning!!! : Unable to find lookup value for status: {0}", status);
				return string.Empty;
			}

			LabelForSocialStatus labelClass = SocialStatusLookup[status];

			if (labelClass.SubStatusLabels != null && labelClass.SubStatusLabels.ContainsKey(richStatus)) {
				// If the indexer throws, the error is logged and the base key below is returned
				// instead.
				try {
					return labelClass.SubStatusLabels[richStatus];
				} catch (Exception e) {
					Debug.LogErrorFormat("Receieved Error Message: {0}; for richStatus: {1}", e.Message, richStatus);
				}
			}

			return labelClass.LocalizationKey;
		}
	}

}

/// <summary>
/// Declared outside any namespace, so these extension methods are available without a using
/// directive.
/// </summary>
public static class SocialExtensions {

	/// <summary>
	/// Every state except Uninitialized and InitError counts, so IntroLocked, BulwarkClosed and
	/// Disabled are initialized; ShouldDisplaySocialSystem handles InitError differently and still
	/// shows the UI.
	/// </summary>
	public static bool IsInitialized(this cardinal.src.social.provider.ISocialProvider thisSocialProvider) {
		switch (thisSocialProvider.CurrentState) {

			case cardinal.src.social.provider.SocialProviderState.Uninitialized:
			case cardinal.src.social.provider.SocialProviderState.InitError:
				return false;

			default:
				return true;
		}
	}

	/// <summary>
	/// Only the Active state returns true.
	/// </summary>
	public static bool IsActive(this cardinal.src.social.provider.ISocialProvider thisSocialProvider) {
		switch (thisSocialProvider.CurrentState) {
			case cardinal.src.social.provider.SocialProviderState.Active:
				return true;

			default:
				return false;
		}
	}
}
