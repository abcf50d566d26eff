/*
 * Shows the login-queue wait as a rounded-up bucket of minutes, or a servers-down message instead.
 * SetTime shows the timer text and restarts a countdown coroutine that rewrites the text every
 * frame. ServersAreDown swaps which text is shown. Close stops the countdown and fires the Close
 * animator trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.login
{
    public class LoginQueueProgress : MonoBehaviour
    {
        [SerializeField] private Text TimeRemainingText;
        [SerializeField] private Text ServersAreDownText;
        [SerializeField] private Animator animator;

        private int PositionInQueue { get; set; }
        private long waitTime { get; set; }
        private readonly long[] timerCutoffs = { 1, 5, 10, 30, 60 }; // in MINUTES

        public void SetTime(int positionInQueue, long waitTime)
        {
            TimeRemainingText.gameObject.SetActive(true);
            ServersAreDownText.gameObject.SetActive(false);
            // Stops any earlier countdown, so only one coroutine writes the text.
            StopAllCoroutines();
            StartCoroutine(Timer(waitTime));
        }

        public void ServersAreDown()
        {
            TimeRemainingText.gameObject.SetActive(false);
            ServersAreDownText.gameObject.SetActive(true);
        }

        private IEnumerator Timer(long waitTime)
        {
            // waitTime is counted in seconds from now.
            var endTime = Time.time + waitTime;
            while (Time.time < endTime)
            {
                TimeRemainingText.text = L.LT("login.throttle.timeremaining", GetTimerCutoffInMinutes(Mathf.CeilToInt(endTime - Time.time)));
                yield return null;
            }
        }

        /// <summary>
        /// Takes seconds and returns the first cutoff, in minutes, that the time is under. For 250
        /// seconds, 250 is not under 60 but is under 300, giving 5. For 4000 seconds no cutoff
        /// fits, so the last one, 60, is returned.
        /// </summary>
        private long GetTimerCutoffInMinutes(long time)
        {
            long outValue = 0;
            for (int i = 0; i < timerCutoffs.Length; i++)
            {
                // is seconds under the cutoff curr, OR are we at the end of the cutoffs, then return the cutoff.
                if (time < (timerCutoffs[i] * 60) || i == timerCutoffs.Length - 1)
                {
                    outValue = timerCutoffs[i];
                    break;
                }
            }
            return outValue;
        }

        public void Close()
        {
            StopAllCoroutines();
            animator.SetTrigger("Close");
        }
    }
}
