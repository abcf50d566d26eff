/*
 * Fills a Text with the error for a canceled friend challenge and re-evaluates it whenever the
 * subscribed model changes.
 */
using cardinal.src.social.provider;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.social.data;

namespace cardinal.src.social
{
	[RequireComponent(typeof(Text))]
	public class FriendChallengeErrorBodyLabel : Subscriber<ChallengeCanceledDataComponent>
	{
		private ISocialProvider socialProvider;

		protected override void start ()
		{
			Finder.FindOrThrow (out socialProvider);
		}

		protected override void modelChanged ()
		{
			base.modelChanged ();
			string formattedLabel;
			// With a model, the challenge's own Error string is shown as is. With no model, a
			// generic localized error key is looked up instead.
			if (Model != null) {
				formattedLabel = Model.CanceledChallengeData.Error;
			} else {
				formattedLabel = L.LT ("social.friendchallenge.generic.error");
			}
			GetComponent<Text> ().text = formattedLabel;
		}
	}
}
