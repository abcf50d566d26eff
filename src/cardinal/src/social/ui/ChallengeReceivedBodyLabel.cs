/*
 * Polls the social provider each frame and, whenever a new incoming challenge with a challenger
 * appears, writes the received-challenge text with the challenger's name.
 */
using cardinal.src.social.provider;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.social.data;

namespace cardinal.src.social.ui
{
	[RequireComponent(typeof(Text))]
	public class ChallengeReceivedBodyLabel : MonoBehaviour
	{
		private FriendChallenge cachedCurrentFriendChallenge;
		private ISocialProvider socialProvider;

		private void Start ()
		{
			Finder.FindOrThrow<ISocialProvider>(out socialProvider);
		}

		private void Update()
		{
			// Uses reference comparison: the text is rebuilt only when a different challenge
			// object arrives, and it stays as it is after the challenge clears.
			if(socialProvider.CurrentIncomingFriendChallenge != null 
				&& socialProvider.CurrentIncomingFriendChallenge.Challenger != null 
				&& cachedCurrentFriendChallenge != socialProvider.CurrentIncomingFriendChallenge){
				cachedCurrentFriendChallenge = socialProvider.CurrentIncomingFriendChallenge;
				GetComponent<Text>().text = string.Format(L.LT("social.friendchallenge.received.body.label", socialProvider.CurrentIncomingFriendChallenge.Challenger.Username));
			}
		}
	}
}
