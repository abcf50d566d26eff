/*
 * Menu actions on a subscribed Friend. One challenges the friend through the social provider, and
 * the other observes their match by running an ObserveFriendMatch command. Both then start the
 * same delayed routine, which hides the social UI and later sets an animator flag.
 */
using System.Collections;
using cardinal.src.observation;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.EventSystems;

namespace cardinal.src.social
{
    public class ChallengeFriendOnSelect : Subscriber<Friend>
    {
        /// <summary>
        /// Assigned in the inspector and used by the close routine to hide chat and the menu.
        /// </summary>
        [SerializeField] private DisplaySocialMenu socialMenuRef;

        private Animator animator;
        private string animationKey = "Up";

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        public void Event_ChallengeFriend()
        {
            var socialProvider = Finder.FindOrThrow<ISocialProvider>();
            socialProvider.InitiateFriendChallenge(model.AccountID);


            // The challenge is sent with the friend's account ID only, not the whole Friend
            // record.
            StartCoroutine(closeSocialAfterDelay());
        }

        public void Event_ObserveFriendInMatch()
        {
            var cmdExecutor = Finder.FindOrThrow<CommandExecutor>();
            cmdExecutor.Execute(new ObserveFriendMatch(model.AccountID));

            StartCoroutine(closeSocialAfterDelay());
        }

        /// <summary>
        /// Runs as a coroutine on this component, so deactivating its GameObject stops it partway.
        /// Timeline: at 0.5 s chat and menu are closed, and 3 s later (3.5 s in total) the
        /// animator's "Up" bool is set.
        /// </summary>
        private IEnumerator closeSocialAfterDelay() {

            yield return new WaitForSeconds(.5f);

            socialMenuRef.SetChatActive (false);
            socialMenuRef.Event_SetMenuActive (false);
                
            yield return new WaitForSeconds(3.0f);

            animator.SetBool(animationKey, true);
        }
    }    
}
