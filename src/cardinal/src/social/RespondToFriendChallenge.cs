/*
 * Command run by the challenged player to answer a friend challenge. It first shows the deck
 * picker, which is interrupted on disconnect or when the challenge is canceled. It then branches
 * on the outcome: stop if canceled, reject and return to the main menu if no deck was picked,
 * otherwise accept by issuing a match request tied to the challenger.
 */
using System;
using solnerex.core.commands;
using System.Collections;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using cardinal.src.deck.selection;
using solnerex.core;
using cardinal.src.matchMaking.commands;
using solnerex.core.matchmaking;
using cardinal.src.landing;
using cardinal.src.util;
using solnerex.core.data.matchmaking;

namespace cardinal.src.social
{
	public class RespondToFriendChallenge : Command
	{
		private ISocialProvider socialProvider;
		private readonly FriendChallenge friendChallenge;
		private RequestMatch matchRequestCmd;
		/// <summary>
		/// Null until execute reaches the accept branch and creates the match request.
		/// </summary>
		public State RequestState { get { return matchRequestCmd == null ? null : matchRequestCmd.State; } }
		/// <summary>
		/// Dequeueing and Waiting count as still queued; any other status does not.
		/// </summary>
		public bool WaitingInQueue { get {
				switch (RequestState.Status) {
				case Statuses.Dequeueing:
				case Statuses.Waiting:
					return true;
				default:
					return false;
				}
			} }

		public RespondToFriendChallenge(FriendChallenge friendChallenge)
		{
			this.friendChallenge = friendChallenge;
		}

		protected override IEnumerator execute ()
		{
			Finder.FindOrThrow<ISocialProvider>(out socialProvider);
			//Optionally display battle deck select
			if (!friendChallenge.Canceled) {
				var interruptableShowBattleDeckSelect = new ShowFriendChallengeDeckSelect(null, friendChallenge).InterruptOnDisconnect ().WithInterruptOnAction (() => friendChallenge.Canceled);
				yield return CommandUtil.Execute (interruptableShowBattleDeckSelect);
			}

			//challengee choose battle deck
			if (friendChallenge.Canceled) {
				yield break;
			} else if(friendChallenge.SelectedDeckForChallenge == null){
				//Battle Deck was Null, cancel challenge as the challengee
				socialProvider.RejectIncomingFriendChallenge();
				// Landing state is cleared before the possible scene change, and that change is
				// skipped when the current scene is already the main menu.
				Finder.FindOrThrow<LandingModel>().Clear();
				if (Finder.FindOrThrow<SceneChangeModel>().CurrentScene != SceneName.MainMenu) {
					yield return new ChangeScene(SceneName.MainMenu);
				}
			}
			else {
				//Accept challenge!
				matchRequestCmd = new RequestMatch(new MatchmakingCommands.AcceptMatchWithSpecificClient(friendChallenge.MatchRequestPath, friendChallenge.Challenger.AccountID.AsAccountID, friendChallenge.SelectedDeckForChallenge));
				yield return CommandUtil.Execute(matchRequestCmd);

				// After the request completes, only Matched, NoMatchFound or Canceled are accepted
				// outcomes. Any other status throws, using the status name as the message.
				if(RequestState.Status != Statuses.Matched && RequestState.Status != Statuses.NoMatchFound && RequestState.Status != Statuses.Canceled) {
					throw new ArgumentOutOfRangeException(RequestState.Status.ToString());
				}
			}
		}
	}
}
