/*
 * Button handler that rejects whatever incoming friend challenge the social provider currently
 * holds. It needs no model of its own, so it is a plain MonoBehaviour.
 */
using cardinal.src.social.data;
using cardinal.src.social.provider;
using cardinal.src.util;
using solnerex.core;
using solnerex.core.data.providers;
using solnerex.core.matchmaking;
using UnityEngine;
using UnityEngine.UI;
using DataProvider = solnerex.core.data.providers.DataProvider;

namespace cardinal.src.social {
    public class RejectFriendChallengeOnSelect : MonoBehaviour {

        public void Event_RejectFriendChallenge () {
            ISocialProvider socialProvider = Finder.FindOrThrow<ISocialProvider> ();
            socialProvider.RejectIncomingFriendChallenge ();
        }
    }
}
