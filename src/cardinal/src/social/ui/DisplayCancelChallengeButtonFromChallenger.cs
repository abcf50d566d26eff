/*
 * Each frame picks the current challenge, outgoing before incoming. When it differs from the last
 * one seen, the cancel button is shown only if the signed-in player issued that challenge.
 */
using cardinal.src.social.data;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.data.providers;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social.ui
{
	public class DisplayCancelChallengeButtonFromChallenger : MonoBehaviour
	{
		[SerializeField]
		private GameObject cancelButton;

		private FriendChallenge cachedCurrentFriendChallenge;
		private ISocialProvider socialProvider;

		private void Start ()
		{
			Finder.FindOrThrow<ISocialProvider>(out socialProvider);
		}

		private void Update()
		{
			FriendChallenge friendChallenge = null;
			if(socialProvider.CurrentOutgoingFriendChallenge != null) {
				friendChallenge = socialProvider.CurrentOutgoingFriendChallenge;
			} else if (socialProvider.CurrentIncomingFriendChallenge != null) {
				friendChallenge = socialProvider.CurrentIncomingFriendChallenge;
			}
			// With no challenge, or the same challenge object as before, the button keeps its
			// previous state.
			if(friendChallenge != null && cachedCurrentFriendChallenge != friendChallenge){
				cachedCurrentFriendChallenge = friendChallenge;
				cancelButton.SetActive (friendChallenge.PlayerIsChallenger);
			}
		}
	}
}
