/*
 * Dialog button that accepts the pending incoming challenge and then closes the social menu after
 * half a second.
 */
using System.Collections;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using UnityEngine;
using DataProvider = solnerex.core.data.providers.DataProvider;

namespace cardinal.src.social.ui {
    public class AcceptFriendChallengeFromDialog : MonoBehaviour {

        public void Event_AcceptChallenge()
        {
	        //Don't accept a challenge when you're already changing scenes.
	        if (DataProvider.Get<SceneChangeModel>().LoadingScene.HasValue) {
		        return;
	        }
			
            Finder.FindOrThrow<ISocialProvider>().AcceptIncomingFriendChallenge();
            // The close routine is wrapped as a command and run through CommandUtil rather than
            // started as a coroutine on this component.
            CommandUtil.Execute(closeSocialAfterDelay().AsCommand());
        }

		private IEnumerator closeSocialAfterDelay() {
			yield return new WaitForSeconds(.5f);

            DisplaySocialMenu socialMenuRef;
            // The social menu may be absent, in which case nothing is closed.
            if (Finder.TryFind (out socialMenuRef)) {
                socialMenuRef.SetChatActive (false);
                socialMenuRef.Event_SetMenuActive (false);
            }			
		}
    }    
}
