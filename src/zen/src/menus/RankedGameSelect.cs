/*
 * Ranked matchmaking menu. The player-count buttons pick a queue by combining the count with the
 * expansion toggle. JoinQueue registers result listeners on the session and then asks PlayQueue to
 * enter that queue. A failed join sends the user to QueuePopup with the reason. Show must run
 * before JoinQueue or Hide, because it is where the session gets assigned. Hide removes both
 * listeners.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.matchMaking;
using cardinal.matchMaking.enums;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.session;
using UnityEngine;
using UnityEngine.UI;
using Toggle = UnityEngine.UI.Toggle;

namespace zen.src.menus
{
    public class RankedGameSelect : DialogRenderer
    {
        /// <summary>
        /// This stays null until Show has completed, and JoinQueue and Hide both dereference it.
        /// </summary>
        SessionProvider session;
        public Toggle expansionToggle = null;

        /// <summary>
        /// When the expansion toggle is on, the same player count maps to the expansion variant of
        /// the queue.
        /// </summary>
        public void TwoPlayerGame()
        {
            if (expansionToggle.isOn)
            {
                JoinQueue(QueueName.PBMTwoPlayerExpansion);
            }
            else
            {
                JoinQueue(QueueName.PBMTwoPlayer);
            }
        }

        public void ThreePlayerGame()
        {
            if (expansionToggle.isOn)
            {
                JoinQueue(QueueName.PBMThreePlayerExpansion);
            }
            else
            {
                JoinQueue(QueueName.PBMThreePlayer);
            }
        }

        public void FourPlayerGame()
        {
            if (expansionToggle.isOn)
            {
                JoinQueue(QueueName.PBMFourPlayerExpansion);
            }
            else
            {
                JoinQueue(QueueName.PBMFourPlayer);
            }
        }

        /// <summary>
        /// This takes a raw queue name string rather than the QueueName enum that JoinQueue uses.
        /// </summary>
        public void LeaveQueue(string queueName)
        {
            PlayQueue playQueue = Finder.FindOrThrow<PlayQueue>();
            playQueue.RequestLeaveQueue(queueName);
        }

        public void JoinQueue(QueueName queue)
        {
            PlayQueue playQueue = Finder.FindOrThrow<PlayQueue>();
            var options = new Dictionary<string, string>();
            // The listeners are attached before the request is sent, so a fast reply from the
            // server is not missed.
            session.AddListener<MatchQueueEntered>(onMatchQueueEntered);
            session.AddListener<MatchQueueJoinFailed>(onMatchQueueFailed);
            // The request goes out with a null first argument and an empty options dictionary.
            playQueue.RequestQueueMatch(null, queue, options);
        }

        public override IEnumerator Show()
        {
            yield return CommandUtil.Execute(base.Show());
            // The session is fetched only after the base Show has finished.
            session = Finder.FindOrThrow<SessionProvider>();
        }

        public override void Hide()
        {
            base.Hide();
            // Removing the listeners when the dialog hides stops a later queue result from
            // redirecting this closed dialog.
            session.RemoveListener<MatchQueueEntered>(onMatchQueueEntered);
            session.RemoveListener<MatchQueueJoinFailed>(onMatchQueueFailed);
        }

        void onMatchQueueFailed(MatchQueueJoinFailed evt)
        {
            // The failure reason is passed on to the popup so it can be shown to the user.
            this.Goto<QueuePopup>().QueueFailed(evt.Reason);
        }

        void onMatchQueueEntered(MatchQueueEntered evt)
        {
        }
    }
}
