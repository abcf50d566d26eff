/*
 * Activates its renderer object only while the friend's presence status equals the configured
 * status, rechecked on each model refresh.
 */
using solnerex.core;
using UnityEngine;
using cardinal.src.social.data;

namespace cardinal.src.social.ui
{
    class SocialFriendStatusMonitor : VersionedSubscriber<Friend>
    {
        [SerializeField]
        private GameObject statusRenderer;
		[SerializeField]
		private Friend.FriendPresenceStatus statusMonitored;

        protected override void dirtyUpdate()
		{
            statusRenderer.SetActive( model.CurrentPresenceStatus == statusMonitored);
		}
    }
}
