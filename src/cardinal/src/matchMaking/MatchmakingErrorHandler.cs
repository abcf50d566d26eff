/*
 * Turns failed matchmaking errors into user feedback; errors that did not fail are ignored. During
 * a friend challenge in either direction, a localized message is set on that challenge, with
 * outgoing taking precedence. Otherwise a localization key is chosen from the error code and
 * queued as an ErrorLog together with the original error.
 */
using cardinal.src.errorHandling;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.errorInfo;

namespace cardinal.src.matchMaking
{
	public class MatchmakingErrorHandler : IHandleErrorInfo
	{
		private readonly ErrorQueue errorQueue;

        public MatchmakingErrorHandler(ErrorQueue errorQueue)
		{
			this.errorQueue = errorQueue;
		}
		
		public void Handle(ErrorInfo error)
		{
			if (error.Failed)
			{
				var provider = Finder.TryFind<ISocialProvider>();
				// Only an active outgoing or incoming challenge routes the error to the challenge.
				if (provider != null && (provider.CurrentOutgoingFriendChallenge != null || provider.CurrentIncomingFriendChallenge != null))
				{
					string errorMessage;
					// Both invalid-deck codes share one message; any unlisted code gets the
					// generic friend-challenge error.
					switch (error.Code)
					{
						case ErrorCodes.MATCH_MAKING_INVALID_DECK:
						case ErrorCodes.MATCH_MAKING_INVALID_DECK_LEGACY:
							errorMessage = L.LT("matchmaking.error.invalidDeck");
							break;
						case ErrorCodes.MATCH_MAKING_FRIEND_OFFLINE_OR_REESTABLISHED:
							errorMessage = L.LT("social.friendchallenge.friendoffline.error");
							break;
						case ErrorCodes.MATCH_MAKING_CLOSING_VS_MATCH_IS_IN_PROGRESS_ERROR:
							errorMessage = L.LT("social.friendchallenge.friendingame.error");
							break;
						default:
							errorMessage = L.LT("social.friendchallenge.generic.error");
							break;
					}

					if (provider.CurrentOutgoingFriendChallenge != null)
					{
						provider.CurrentOutgoingFriendChallenge.Error = errorMessage;
					}
					else
					{
						provider.CurrentIncomingFriendChallenge.Error = errorMessage;
					}
				}
				else
				{
					string errorLog;
					// This branch stores keys, not localized text. Tournament codes are checked
					// first, then the nested switch handles matchmaking codes; for example, an
					// expired scheduled draft gives "matchmaking.error.ScheduledDraftExpired" and
					// an unlisted code gives "matchmaking.error".
					switch (error.Code)
					{
						case ErrorCodes.TOURNAMENT_IS_OVER:
							errorLog = "tournament.error.tournament_over";
							break;
						case ErrorCodes.TOURNAMENT_NOT_AVAILABLE:
							errorLog = "tournament.error.not_available";
							break;
						default:
							switch (error.Code)
							{
								case ErrorCodes.MATCH_MAKING_INVALID_DECK:
								case ErrorCodes.MATCH_MAKING_INVALID_DECK_LEGACY:
									errorLog = "matchmaking.error.invalidDeck";
									break;
								case ErrorCodes.MATCH_MAKING_SCHEDULED_DRAFT_ALREADY_EXPIRED:
									errorLog = "matchmaking.error.ScheduledDraftExpired";
									break;
								default:
									errorLog = "matchmaking.error";
									break;
							}

							break;
					}

					errorQueue.Enqueue(new ErrorLog(errorLog, error));
				}
			}
		}
	}
}
