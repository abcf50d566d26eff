/*
 * Runs a friend challenge as a coroutine command. It opens the deck picker, and if a deck was
 * chosen it subscribes to session messages, shows a waiting dialog and yields on a match request
 * aimed at the challenged friend's account. When the request finishes it closes the dialog, turns
 * the request's final status and any captured rejection message into Result, unsubscribes and
 * clears the landing model. The message handlers share state with execute through fields: one
 * writes the request path onto the challenge, and one stores the rejection that later picks
 * Rejected, Canceled or Timeout.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.data.matchmaking;
using solnerex.core.localization;
using solnerex.core.account;
using solnerex.core.session;
using solnerex.core.matchmaking;
using solnerex.core.matchmaking.messages.incoming;

using cardinal;
using cardinal.src.deck.selection;
using cardinal.src.landing;
using cardinal.src.matchMaking.commands;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using cardinal.src.ui.commands;
using cardinal.src.util;

using UnityEngine;

namespace cardinal.src.social {
	public class ChallengeFriendToMatch : Command {
		public FriendChallengeResult Result { get; private set; }

		public State RequestState {
			get {
				// Null until execute creates the match request, so it stays null while the deck
				// picker is open and for good if the player backs out of it.
				return matchRequestCmd == null ? null : matchRequestCmd.State;
			}
		}

		public bool WaitingInQueue {
			get {
				// Only WaitingForMatch and AwaitingSetup count as queued; InMatch and every other
				// status give false.
				switch (RequestState.Status) {
					case Statuses.WaitingForMatch:
					case Statuses.AwaitingSetup:
						return true;
					default:
						return false;
				}
			}
		}

		private readonly FriendChallenge friendChallenge;
		private readonly AccountID friendBUID;

		private SessionProvider sessionProvider;

		/// <summary>
		/// Set by onMatchRequestRejected while the request is pending, then read after the yield to
		/// choose the failure kind.
		/// </summary>
		private MatchRequestRejected matchRejectionMessage;
		private MatchRequestCancelled matchCanceledMessage;

		private RequestMatch matchRequestCmd;
		
		public ChallengeFriendToMatch(FriendChallenge friendChallenge) {
			this.friendChallenge = friendChallenge;
			// The challengee's account ID goes through a Guid conversion to build the AccountID
			// that the match request targets.
			this.friendBUID = new AccountID((Guid)friendChallenge.Challengee.AccountID);
		}

		protected override IEnumerator execute() {
			Finder.FindOrThrow(out sessionProvider);

			// Waits for the deck picker to close; a null SelectedDeckForChallenge afterwards means
			// the player backed out, so the command ends as Canceled without contacting
			// matchmaking or adding listeners.
			yield return new ShowFriendChallengeDeckSelect(null, friendChallenge).InterruptOnDisconnect().Execute();

			if (friendChallenge.SelectedDeckForChallenge == null) {
				Result = FriendChallengeResult.Canceled;
				yield break;
			}

			// Listeners are added before the request is issued, so Sent and Rejected messages that
			// arrive while the request runs are captured.
			sessionProvider.AddListener<MatchRequestSent>(onMatchRequestSent);
			sessionProvider.AddListener<MatchRequestRejected>(onMatchRequestRejected);

			sessionProvider.AddListener<MatchRequestCancelled>(onMatchRequestCanceled);

			var selectionData = new SelectedData<Friend>(friendChallenge.Challengee);
			var messageData = new DialogMessageData(L.LT("social.friendchallenge.waiting.body.label", friendChallenge.Challengee.Username), true);
			var data = new DataComposition(selectionData, messageData);

			var challengeWaitingDialog = new ShowDialog(Finder.FindOrThrow<CommonDialogs>().FriendChallengeWaiting, data);
			// Execute is called without yielding, so the dialog stays open during the request and
			// must be closed explicitly afterwards.
			challengeWaitingDialog.Execute();

			matchRequestCmd = new RequestMatch(new MatchmakingCommands.RequestMatchWithSpecificClient(friendBUID, friendChallenge.SelectedDeckForChallenge, new Dictionary<string, string>()));
			
			yield return matchRequestCmd;

			challengeWaitingDialog.Close();

			switch (matchRequestCmd.State.Status) {
				// A Decline with no captured rejection message counts as Canceled; a FailureType
				// other than the three handled ones throws.
				case Statuses.Decline:
					if (matchRejectionMessage != null) {
						switch (matchRejectionMessage.FailureType) {
							case MatchRequestFailureType.Rejected:
								Result = FriendChallengeResult.Rejected;
								break;
							case MatchRequestFailureType.Canceled:
								Result = FriendChallengeResult.Canceled;
								break;
							case MatchRequestFailureType.Timeout:
								Result = FriendChallengeResult.Timeout;
								break;
							default:
								throw new ArgumentOutOfRangeException(matchRejectionMessage.FailureType.ToString());
						}
					} else {
						Result = FriendChallengeResult.Canceled;
					}
					break;

				// InTeardown also counts as accepted, because the match was reached before
				// teardown began.
				case Statuses.InMatch:
				case Statuses.InTeardown:
					Result = FriendChallengeResult.Accepted;
					break;

				case Statuses.Unknown:
					Result = FriendChallengeResult.Error;
					break;

				default:
					throw new ArgumentOutOfRangeException(matchRequestCmd.State.Status.ToString());
			}

			// Removed once the outcome is known, so later session messages no longer write into
			// this command's fields.
			sessionProvider.RemoveListener<MatchRequestSent>(onMatchRequestSent);
			sessionProvider.RemoveListener<MatchRequestRejected>(onMatchRequestRejected);

			sessionProvider.RemoveListener<MatchRequestCancelled>(onMatchRequestCanceled);

			var landingModel = Finder.FindOrThrow<LandingModel>();
			landingModel.Clear();
		}

		private void onMatchRequestSent(MatchRequestSent msg) {
			// Writes onto the shared FriendChallenge object, so any holder of that challenge can
			// read the request path.
			this.friendChallenge.MatchRequestPath = msg.Path;
		}

		private void onMatchRequestRejected(MatchRequestRejected msg) {
			matchRejectionMessage = msg;
		}

		private void onMatchRequestCanceled(MatchRequestCancelled msg) {
			matchCanceledMessage = msg;
		}
	}
}
