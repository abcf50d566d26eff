/*
 * Sets a Text to the cancellation message for a friend challenge whenever the subscribed model
 * changes, choosing the localization key by failure type. All three keys are serialized so they
 * can differ per instance.
 */
using cardinal.src.social.provider;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.social.data;
using solnerex.core.matchmaking.messages.incoming;

namespace cardinal.src.social.ui
{
	[RequireComponent(typeof(Text))]
	public class ChallengeCanceledBodyLabel : Subscriber<ChallengeCanceledDataComponent>
	{
		[SerializeField]
		private string formattedIncomingChallengeKey = "social.friendchallenge.challengercanceled.label";
        [SerializeField]
        private string formattedIncomingChallengeKey_Timeout = "social.friendchallenge.timedout.body.label";
		[SerializeField]
		private string formattedOutgoingChallengeKey = "social.friendchallenge.canceled.body.label";

		protected override void modelChanged() {
			// Reading FailureType throws if the challenge was never canceled. Canceled uses the
			// challenger-canceled key, Timeout uses the timed-out key, and every other type uses
			// the outgoing key. In each case the challenger's Username is passed to the lookup.
			switch (model.CanceledChallengeData.FailureType)
			{
                case MatchRequestFailureType.Canceled:
					GetComponent<Text>().text = string.Format(L.LT(formattedIncomingChallengeKey, model.CanceledChallengeData.Challenger.Username));
				    break;

                case MatchRequestFailureType.Timeout:
					GetComponent<Text>().text = string.Format(L.LT(formattedIncomingChallengeKey_Timeout, model.CanceledChallengeData.Challenger.Username));
					break;

				default:
					GetComponent<Text>().text = string.Format(L.LT(formattedOutgoingChallengeKey, model.CanceledChallengeData.Challenger.Username));
				    break;
			}
		}
	}
}
