/*
 * Keeps the local player's presence and rich status on the sibling CardinalSocialProvider in step
 * with session, matchmaking, scene and status-monitor events. Awake looks up the providers and
 * subscribes. Queue entered, queue left and scene change notices all call updateSocialStatus,
 * which recomputes both values from current state. The status monitor callback refreshes presence
 * only. A disconnect or application quit sets a flag that pins presence to Offline from then on,
 * and nothing here clears that flag.
 */
using UnityEngine;
using solnerex.core.session;
using solnerex.core.matchmaking;
using solnerex.core.account;

using solnerex.core.matchmaking.messages.incoming;
using cardinal.src.account;
using cardinal.src.social.ui;
using cardinal.src.social.data;
using hydra.enums;
using solnerex.core.client;

namespace cardinal.src.social.provider.components
{
	[RequireComponent(typeof(CardinalSocialProvider))]
	public class UpdateSocialStatus : MonoBehaviour, IApplicationQuitHandler
	{
		/// <summary>
		/// All five are filled in Awake. OnDestroy null-checks only sessionProvider before using
		/// it.
		/// </summary>
		private SessionProvider sessionProvider;
		private MatchmakingProvider matchmakingProvider;
		private SceneChangeModel sceneChangeModel;
		private AccountProvider accountProvider;
		private SocialStatusMonitor statusMonitor;

		private RichStatus richStatusOverride;
		/// <summary>
		/// Once this is true, updateSocialStatus only forces Offline presence and leaves the rich
		/// status as it was.
		/// </summary>
		private bool disconnected;
		private bool debugLogging;

		public CardinalSocialProvider CardinalSocialProvider {
			get { return GetComponent<CardinalSocialProvider>(); }
		}

		/// <summary>
		/// Setting the override republishes at once. RichStatus.NONE means no override; it ranks
		/// below the battle lock but above the match, queue and scene checks.
		/// </summary>
		public RichStatus RichStatusOverride
		{
			get { return richStatusOverride; }
			set
			{
				richStatusOverride = value;
				updateSocialStatus();
			}
		}

		void Awake()
		{
			sessionProvider = solnerex.core.Finder.FindOrThrow<SessionProvider>();
			sessionProvider.AddListener<SessionProvider.Disconnected> (onDisconnected);

			// The queue entered and queue left listeners are removed in OnDestroy, along with the
			// Disconnected listener.
			sessionProvider.AddListener<MatchQueueEntered>(handleMatchMakingUpdate);
			sessionProvider.AddListener<MatchQueueLeft>(handleMatchMakingUpdate);

			matchmakingProvider = solnerex.core.Finder.FindOrThrow<MatchmakingProvider>();
			solnerex.core.Finder.FindOrThrow<SocialStatusMonitor>(out statusMonitor);
			// This path refreshes presence only; the rich status is not recomputed until another
			// event calls updateSocialStatus.
			statusMonitor.OnPersonalStatusUpdate += handleUpdatePersonalStatus;

			sceneChangeModel = solnerex.core.data.providers.DataProvider.Get<SceneChangeModel>();
			// Scene changes run the full recompute, so the scene switch at the end of
			// updateSocialStatus sees the new scene.
			sceneChangeModel.RegisterSceneChangeNotice(updateSocialStatus);

			solnerex.core.Finder.FindOrThrow<AccountProvider> (out accountProvider);
		}

		void OnDestroy()
		{
			sceneChangeModel.UnregisterSceneChangeNotice(updateSocialStatus);
			statusMonitor.OnPersonalStatusUpdate -= handleUpdatePersonalStatus;
			if (sessionProvider != null)
			{
				sessionProvider.RemoveListener<SessionProvider.Disconnected> (onDisconnected);
				sessionProvider.RemoveListener<MatchQueueEntered>(handleMatchMakingUpdate);
				sessionProvider.RemoveListener<MatchQueueLeft>(handleMatchMakingUpdate);
			}
		}

		/// <summary>
		/// There are two overloads because each listener is typed by its message. Both run the same
		/// full recompute.
		/// </summary>
		private void handleMatchMakingUpdate(MatchQueueLeft msg)
		{
			updateSocialStatus();
		}

		private void handleMatchMakingUpdate(MatchQueueEntered msg)
		{
			updateSocialStatus();
		}

		private bool isBattleLocked()
		{
			// Initialized is checked first, so the account's FeatureLocks are read only once the
			// provider is initialized. Before that, the result is not locked.
			return accountProvider.Initialized && accountProvider.Account.GetOne<FeatureLocks> ().BattleLocked;
		}

		public void updateSocialStatus()
		{
			if (!this.CardinalSocialProvider.IsInitialized()) {
				//we've been destroyed, getting out
				return;
			}
			if (!SocialUtil.DoesSocialSystemExist())
			{
				return;
			}
			if (disconnected) {
				if (this.CardinalSocialProvider != null) {
					this.CardinalSocialProvider.CurrentPersonalPresenceStatus = Friend.FriendPresenceStatus.Offline;
				}
				return;
			}
			// Presence is refreshed on every run before the rich status is chosen.
			this.CardinalSocialProvider.CurrentPersonalPresenceStatus = statusMonitor.GetPlayerSocialStatus();

			// The order of precedence is battle lock, then override, then in-match, then queue,
			// then scene. For example, a battle-locked player waiting in a queue shows
			// IntroLocked, not InQueue.
			if (isBattleLocked ()) 
			{
				this.CardinalSocialProvider.CurrentPersonalRichStatus = RichStatus.IntroLocked;
			}
			else if (richStatusOverride != RichStatus.NONE) {
				this.CardinalSocialProvider.CurrentPersonalRichStatus = richStatusOverride;
			} else if (SocialUtil.IsPlayerCurrentlyInMatch(matchmakingProvider))
			{
				// MatchModel is looked up only in this branch, so outside a match no MatchModel is
				// needed.
				var model = solnerex.core.Finder.FindOrThrow<MatchModel>();

				bool isObserver = SocialUtil.IsPlayerCurrentlyObservingAMatch(matchmakingProvider);
				bool isPrivate = SocialUtil.IsPlayerMatchPrivate(matchmakingProvider);

				// Within each match type, observing outranks private; for example, watching a
				// private PBM match gives ObservingABattle.
				switch(model.MatchType)
				{
					// PBM and Friend matches share the plain battle statuses.
					case MatchType.PBM:
					case MatchType.Friend:
						this.CardinalSocialProvider.CurrentPersonalRichStatus = isObserver ? RichStatus.ObservingABattle : (isPrivate ? RichStatus.PrivateBattling : RichStatus.Battling);
						break;
					case MatchType.Solo:
						this.CardinalSocialProvider.CurrentPersonalRichStatus = isObserver ? RichStatus.ObservingAPracticeMatch : (isPrivate ? RichStatus.PrivatePractice : RichStatus.Practicing);
						break;
					case MatchType.SoloDraft:
						this.CardinalSocialProvider.CurrentPersonalRichStatus = isObserver ? RichStatus.ObservingABattleInSoloArena : (isPrivate ? RichStatus.PrivateBattlingInSoloArena : RichStatus.BattlingInSoloArena);
						break;
					case MatchType.PvPDraft:
						this.CardinalSocialProvider.CurrentPersonalRichStatus = isObserver ? RichStatus.ObservingABattleInVersusArena : (isPrivate ? RichStatus.PrivateBattlingInVersusArena : RichStatus.BattlingInVersusArena);
						break;
					// Any other match type gets the generic InMatch family, still ranked observer
					// first, then private.
					default:
						this.CardinalSocialProvider.CurrentPersonalRichStatus = isObserver ? RichStatus.ObservingAMatch : (isPrivate ? RichStatus.PrivateInMatch : RichStatus.InMatch);
						break;
				}
			} else if (SocialUtil.IsPlayerCurrentlyWaitingInQueue(matchmakingProvider)) {
				// This is reached only when the player is not in a match, so a player who is both
				// in a match and queued shows the match status.
				this.CardinalSocialProvider.CurrentPersonalRichStatus = RichStatus.InQueue;
			} else {
				// A scene not listed in this switch assigns nothing, so the rich status chosen on
				// the previous run stays. For example, leaving a queue while in an unlisted scene
				// keeps InQueue.
				switch (sceneChangeModel.CurrentScene) {
				case SceneName.Foyer:
					this.CardinalSocialProvider.CurrentPersonalRichStatus = RichStatus.LoggingIn;
					break;
				case SceneName.MainMenu:
				case SceneName.StoryLanding:
				case SceneName.StoryMap:
				case SceneName.Gauntlet:
					this.CardinalSocialProvider.CurrentPersonalRichStatus = RichStatus.Online;
					break;
				case SceneName.Movie:
				case SceneName.ScrollCinema:
					this.CardinalSocialProvider.CurrentPersonalRichStatus = RichStatus.WatchingMovie;
					break;
				case SceneName.Store:
					this.CardinalSocialProvider.CurrentPersonalRichStatus = RichStatus.InStore;
					break;
				case SceneName.Rewards:
					this.CardinalSocialProvider.CurrentPersonalRichStatus = RichStatus.Rewards;
					break;
				// These scenes map to Online, the same as the MainMenu group above.
				case SceneName.Adventure:
				case SceneName.Campaign:
				case SceneName.OpenPack:
				case SceneName.Profile:
					this.CardinalSocialProvider.CurrentPersonalRichStatus = RichStatus.Online;
					break;
				}
			}
		}

		private void onDisconnected(SessionProvider.Disconnected evt)
		{
			// A disconnect takes the same path as quitting, so it also sets the disconnected flag.
			HandleApplicationQuit();
		}

		private void handleUpdatePersonalStatus()
		{
			this.CardinalSocialProvider.CurrentPersonalPresenceStatus = statusMonitor.GetPlayerSocialStatus();
		}

		public void HandleApplicationQuit()
		{
			// Presence is forced to Offline right away, before any later recompute.
			if (this.CardinalSocialProvider != null) {
				this.CardinalSocialProvider.CurrentPersonalPresenceStatus = Friend.FriendPresenceStatus.Offline;
			}
			// The flag is set after presence is forced, and later updateSocialStatus runs keep
			// presence at Offline.
			disconnected = true;
		}

		/// <summary>
		/// Calls to this method are compiled only when the INTERNAL symbol is defined.
		/// </summary>
		[System.Diagnostics.Conditional ("INTERNAL")]
		private void logPresence()
		{
			if (debugLogging) {
				Debug.Log ("Current Presence Status = " + this.CardinalSocialProvider.CurrentPersonalPresenceStatus + " | Current Rich Status = " + this.CardinalSocialProvider.CurrentPersonalRichStatus);
			}
		}
	}
}
