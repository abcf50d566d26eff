/*
 * Shows estimated and elapsed matchmaking wait times while the player is queued. Each frame,
 * Update decides whether the current matchmaking entry is queued or responded and has wait data.
 * Headers change only when that answer flips, while the time texts are rewritten every frame while
 * it holds.
 */
using solnerex.core;
using solnerex.core.matchmaking;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.matchMaking
{
    public class AnimateQueueState : MonoBehaviour
    {
        [SerializeField]
        private string estimatedTimespanFormat = "{0:00}:{1:00}";

        [SerializeField]
        private string elapsedTimespanFormat = "{0:00}:{1:00}";

        [SerializeField]
        private Text estimatedTimeText;

        [SerializeField]
        private Text elapsedTimeText;

        [SerializeField]
        private Text estimatedTimeHeader;

        [SerializeField]
        private Text elapsedTimeHeader;

        private MatchmakingProvider matchmaking;
        /// <summary>
        /// Nullable so the first Update, where this is null, always differs from the computed bool
        /// and sets the headers.
        /// </summary>
        private bool? previousInQueue;

        private void Start()
        {
            Finder.TryFind(out matchmaking);

            estimatedTimeText.text = string.Empty;
            estimatedTimeHeader.text = string.Empty;
            elapsedTimeText.text = string.Empty;
            elapsedTimeHeader.text = string.Empty;
        }

        private void Update()
        {
            // QUEUED and RESPONDED both count as in queue; a null Wait counts as not queued, so
            // the time reads below only run when wait data exists.
            var inQueue = matchmaking.Current != null &&
                          matchmaking.Current.Wait != null &&
                          (matchmaking.Current.Status == Statuses.QUEUED ||
                           matchmaking.Current.Status == Statuses.RESPONDED);

            if (inQueue != previousInQueue)
            {
                previousInQueue = inQueue;

                if (inQueue)
                {
                    estimatedTimeHeader.text = L.LT("matchmaking.versusqueue.estimatedwaittime.label");
                    elapsedTimeHeader.text = L.LT("matchmaking.versusqueue.actualwaittime.label");
                }
                else
                {
                    estimatedTimeHeader.text = string.Empty;
                    elapsedTimeHeader.text = string.Empty;
                    estimatedTimeText.text = string.Empty;
                    elapsedTimeText.text = string.Empty;
                }
            }
            
            if (inQueue)
            {
                var estimatedTime = matchmaking.Current.Wait.EstimatedWait;
                // Only the Minutes and Seconds components are formatted, so hours are not shown: a
                // wait of 1:05:30 displays as 05:30.
                estimatedTimeText.text = string.Format(estimatedTimespanFormat, estimatedTime.Minutes, estimatedTime.Seconds);

                var elapsedTime = matchmaking.Current.Wait.Elapsed;
                elapsedTimeText.text = string.Format(elapsedTimespanFormat, elapsedTime.Minutes, elapsedTime.Seconds);
            }
        }
    }
}
