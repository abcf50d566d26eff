/*
 * Holds the player's own presence status, set to Online in Awake, and raises
 * OnPersonalStatusUpdate after every set. The event starts with an empty handler, so it can be
 * raised safely when nothing has subscribed.
 */
using System;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.social.data;

namespace cardinal.src.social.ui
{
    class SocialStatusMonitor : MonoBehaviour
    {
        public event Action OnPersonalStatusUpdate = () => { };

        Friend.FriendPresenceStatus PersonalStatus;

        private void Awake()
        {
            PersonalStatus = Friend.FriendPresenceStatus.Online;
        }

        public void SetSocialStatus(Friend.FriendPresenceStatus newStatus)
        {
            PersonalStatus = newStatus;
            OnPersonalStatusUpdate();
        }

        public Friend.FriendPresenceStatus GetPlayerSocialStatus()
		{
			return PersonalStatus;
		}
    }
}
