/*
 * Lets a button set or toggle the player's own presence status through the scene's
 * SocialStatusMonitor, then shows or hides renderers to match. Each renderer entry is active when
 * the status equals the target, or in the reverse case when InverseCheck is set.
 */
using System;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.social.data;

namespace cardinal.src.social.ui
{
    class SocialStatusModifier : MonoBehaviour 
    {
        [SerializeField]
        private Friend.FriendPresenceStatus targetStatus;

        [SerializeField]
        private SocialStatusModiferData[] statusRenderers;

        private SocialStatusMonitor statusMonitor;  
        private Friend.FriendPresenceStatus defaultStatus = Friend.FriendPresenceStatus.Online;

        private void Awake()
        {
            Finder.FindOrThrow(out statusMonitor);
            updateActiveStatus();
        }

        public void Event_ToggleStatusChange()
        {
            // Toggling from the target status returns to Online; toggling from any other status
            // moves to the target.
            Friend.FriendPresenceStatus newStatus = (statusMonitor.GetPlayerSocialStatus()!= targetStatus ? targetStatus : defaultStatus);

            statusMonitor.SetSocialStatus(newStatus);
            updateActiveStatus();
        }

        public void Event_TriggerStatusChange()
        {
            statusMonitor.SetSocialStatus(targetStatus);
            updateActiveStatus();
        }

        private void updateActiveStatus()
        {
            foreach(SocialStatusModiferData status in statusRenderers)
            {
                bool trueOrFalse = ( !status.InverseCheck ? (statusMonitor.GetPlayerSocialStatus() == targetStatus) : !(statusMonitor.GetPlayerSocialStatus() == targetStatus));
                status.StatusRenderer.SetActive(trueOrFalse);
            }
        }
    }

    [System.Serializable]
    public class SocialStatusModiferData
    {
        public GameObject StatusRenderer;
        /// <summary>
        /// Inverts the check for this renderer, so it shows whenever the status is not the target.
        /// </summary>
        public bool InverseCheck; 

        public SocialStatusModiferData()
        {
        }
    }
}
