/*
 * Drives the friend-challenge status screen. On Start it publishes the opponent through the
 * attached SubscriptionProvider so child subscribers can bind to it. For an outgoing challenge
 * that is the challengee, and for an incoming one it is the challenger. Each frame it then watches
 * the feature switchboard and cancels the outgoing challenge if either the social feature or
 * friend matchmaking is reported closed.
 */
using UnityEngine;
using solnerex.core.switchboard;
using System.Collections;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;

namespace cardinal.src.social
{
	[RequireComponent(typeof(SubscriptionProvider))]
	public class HandleFriendChallengeStatus : MonoBehaviour
	{
		private FeatureSwitchboard bulwark;
		/// <summary>
		/// Starts at 0, so the feature check first runs once the switchboard reports a nonzero
		/// version.
		/// </summary>
		private ulong cachedBulwarkVersion;
		private ISocialProvider socialProvider;

		private void Start()
		{
			socialProvider = Finder.FindOrThrow<ISocialProvider>();
			// Outgoing takes precedence: if both challenges exist, the outgoing challenge's
			// challengee is published.
			if(socialProvider.CurrentOutgoingFriendChallenge != null) {
				GetComponent<SubscriptionProvider>().Data = new DataComposition(new SelectedData<Friend>(socialProvider.CurrentOutgoingFriendChallenge.Challengee));
			} else if(socialProvider.CurrentIncomingFriendChallenge != null) {
				GetComponent<SubscriptionProvider>().Data = new DataComposition(new SelectedData<Friend>(socialProvider.CurrentIncomingFriendChallenge.Challenger));
			} else {
				Debug.LogWarning(this + 
				                 " should not exist when socialProvider has no outgoing OR incoming challenge! Returning to landing page.");
			}
		}

		private void Update()
		{
			if(bulwark == null) {
				Finder.FindOrThrow(out bulwark);
			}

			// Reacts only when the version moves, so the two status lookups run once per
			// switchboard change rather than every frame.
			if(bulwark != null && bulwark.Version != cachedBulwarkVersion) {
				cachedBulwarkVersion = bulwark.Version;
				var isSocialOpen = bulwark.GetStatus("socialfeature").Open;
				var isMatchmakingOpen = bulwark.GetStatus("Matchfriendfeature").Open;
				if(!isSocialOpen || !isMatchmakingOpen) {
					Event_CancelChallenge();
				}
			}
		}

		public void Event_OnIncomingChallengeChanged(FriendChallenge changedChallenge, FriendChallengeResult result)
		{
		}	

		/// <summary>
		/// Only outgoing challenges can be canceled here. When only an incoming one exists, this
		/// just logs a warning.
		/// </summary>
		public void Event_CancelChallenge()
		{
			if (socialProvider.CurrentOutgoingFriendChallenge != null) {
				socialProvider.CancelOutgoingFriendChallenge ();
			} else {
				Debug.LogWarning("Cannot cancel challenge, no outgoing challenge exists!");
			}
		}

		private IEnumerator onIncomingChallengeChanged(FriendChallengeResult result)
		{
			SocialDialogAnimatorController changeDialog = null;
			if (changeDialog != null) {
				while (changeDialog.Open) {
					yield return null;
				}
			}
		}
	}
}
