/*
 * An interstitial popup whose title reports how a matchmaking queue attempt went: entered, failed
 * to join, or left. Each method only sets the title text from a fixed string.
 */
using UnityEngine;
using solnerex.core.commands;
using System.Collections;
using cardinal.matchMaking;
using UnityEngine.UI;
using solnerex.core;

namespace zen.src.menus
{
    public class QueuePopup : DialogRenderer, IInterstitial
    {
        private const string joinedQueue = "Queue Entered";
        private const string failJoinedQueue = "Failed to Join Queue";
        private const string LeftQueue = "Left Queue";
        [SerializeField] private Text title = null;
        public void QueueLeft()
        {
            title.text = LeftQueue;
        }

        public void QueueFailed(string reason)
        {
            title.text = failJoinedQueue;
        }

        public void QueueSuccessful(int estimatedWait)
        {
            title.text = joinedQueue;
        }
    }
}
