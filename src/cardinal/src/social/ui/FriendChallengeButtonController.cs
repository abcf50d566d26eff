/*
 * Decides whether a friend row shows a challenge button, an observe button, or neither, and
 * whether the visible one can be pressed. Redraws come through the versioned subscriber. The
 * version sums the base version, the switchboard version, the matchmaking provider version and an
 * inner counter, and every social-provider event handler just bumps that counter. start finds the
 * providers that the version and the checks read. onDestroy unsubscribes the same five events that
 * start subscribed.
 */
using System;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data.providers;
using solnerex.core.matchmaking;
using solnerex.core.switchboard;
using cardinal.src.account;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social.ui
{
	public class FriendChallengeButtonController : VersionedSubscriber<Friend>
	{
		[SerializeField]
		private Selectable challengeButton;

		[SerializeField]
		private Selectable observeButton;

		private MatchmakingProvider matchmakingProvider;

		private ISocialProvider socialProvider;

		private SceneChangeModel sceneChangeModel;

		private FeatureSwitchboard bulwark;

		private FeatureLocks featureLocks;

		/// <summary>
		/// Starts at 1 and only grows. Each increment changes the summed version, so provider
		/// events with no version of their own still trigger a redraw.
		/// </summary>
		private ulong innerVersion = 1uL;

		protected override ulong version
		{
			get
			{
				return base.version + bulwark.Version + matchmakingProvider.Version + innerVersion;
			}
		}

		protected override void start()
		{
			base.start();
			Finder.FindOrThrow<ISocialProvider>(out socialProvider);
			sceneChangeModel = DataProvider.Get<SceneChangeModel>();
			socialProvider.OnReceivedChallenge += onReceivedFriendChallenge;
			socialProvider.OnRejectIncomingChallenge += onRejectedFriendChallenge;
			socialProvider.OnOutgoingChallengeChanged += onOutgoingChallengeChanged;
			socialProvider.OnIncomingChallengeChanged += onIncomingChallengeChanged;
			socialProvider.OnPersonalStatusChanged += onPersonalStatusChanged;
			Finder.FindOrThrow<MatchmakingProvider>(out matchmakingProvider);
			Finder.FindOrThrow<FeatureSwitchboard>(out bulwark);
			featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();
		}

		protected override void onDestroy()
		{
			base.onDestroy();
			if (socialProvider != null)
			{
				socialProvider.OnReceivedChallenge -= onReceivedFriendChallenge;
				socialProvider.OnPersonalStatusChanged -= onPersonalStatusChanged;
				socialProvider.OnRejectIncomingChallenge -= onRejectedFriendChallenge;
				socialProvider.OnOutgoingChallengeChanged -= onOutgoingChallengeChanged;
				socialProvider.OnIncomingChallengeChanged -= onIncomingChallengeChanged;
			}
		}

		protected override void dirtyUpdate()
		{
			updateRenderer();
		}

		private void updateRenderer()
		{
			// Both buttons hide if any of these hold: the friend is offline or set to do not
			// disturb, or the local player is in a match, waiting in queue, in the store or on the
			// playmat scene.
			if (!base.model.IsOnline || SocialUtil.IsPlayerCurrentlyInMatch(matchmakingProvider) || SocialUtil.IsPlayerCurrentlyWaitingInQueue(matchmakingProvider) || base.model.CurrentPresenceStatus == Friend.FriendPresenceStatus.DoNotDisturb || SocialUtil.IsPlayerCurrentlyInStore(sceneChangeModel) || SocialUtil.IsPlayerCurrentlyOnPlaymatScene(sceneChangeModel))
			{
				challengeButton.gameObject.SetActive(value: false);
				observeButton.gameObject.SetActive(value: false);
				return;
			}
			bool matchIsModerated;
			// A friend whose rich status says they are in a match gets the observe button. It can
			// be pressed only if that match is not moderated.
			if (CardinalSocialProvider.RichStatusPlayerInMatch(base.model.CurrentRichStatus, out matchIsModerated))
			{
				observeButton.gameObject.SetActive(value: true);
				challengeButton.gameObject.SetActive(value: false);
				observeButton.interactable = !matchIsModerated;
			}
			else
			{
				challengeButton.gameObject.SetActive(value: true);
				observeButton.gameObject.SetActive(value: false);
				// Otherwise the challenge button shows, and it can be pressed only when both the
				// local player and this friend can take a challenge now.
				challengeButton.interactable = canSendAnyChallengesNow() && canSendChallengesToFriendNow(base.model);
			}
		}

		/// <summary>
		/// Returns false in any of these cases: a challenge is already outgoing or incoming; the
		/// local player is offline or set to do not disturb; their rich status bars challenges; the
		/// social or friend-match feature is closed on the switchboard; or battles are locked for
		/// the account.
		/// </summary>
		private bool canSendAnyChallengesNow()
		{
			if (socialProvider.CurrentOutgoingFriendChallenge != null || socialProvider.CurrentIncomingFriendChallenge != null)
			{
				return false;
			}
			Friend.FriendPresenceStatus personalStatus = socialProvider.CurrentPersonalPresenceStatus;
			if (personalStatus == Friend.FriendPresenceStatus.Offline || personalStatus == Friend.FriendPresenceStatus.DoNotDisturb)
			{
				return false;
			}
			if (!CardinalSocialProvider.RichStatusAllowsChallenges(socialProvider.CurrentPersonalRichStatus))
			{
				return false;
			}
			if (!bulwark.GetStatus("socialfeature").Open)
			{
				return false;
			}
			if (!bulwark.GetStatus("Matchfriendfeature").Open)
			{
				return false;
			}
			if (featureLocks.BattleLocked)
			{
				return false;
			}
			return true;
		}

		private void markDirty()
		{
			innerVersion++;
		}

		private void onReceivedFriendChallenge(FriendChallenge challenge)
		{
			markDirty();
		}

		private void onRejectedFriendChallenge(FriendChallenge challenge)
		{
			markDirty();
		}

		private void onPersonalStatusChanged()
		{
			markDirty();
		}

		private void onOutgoingChallengeChanged(FriendChallenge challenge, FriendChallengeResult result)
		{
			markDirty();
		}

		private void onIncomingChallengeChanged(FriendChallenge challenge, FriendChallengeResult result)
		{
			markDirty();
		}

		/// <summary>
		/// Runs the local-player checks first, then requires the friend to be online with a rich
		/// status that allows challenges.
		/// </summary>
		private bool canSendChallengesToFriendNow(Friend friend)
		{
			if (!canSendAnyChallengesNow())
			{
				return false;
			}
			if (!friend.IsOnline)
			{
				return false;
			}
			if (!CardinalSocialProvider.RichStatusAllowsChallenges(friend.CurrentRichStatus))
			{
				return false;
			}
			return true;
		}
	}
}
