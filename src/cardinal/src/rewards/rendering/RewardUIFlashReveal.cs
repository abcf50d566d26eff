/*
 * Restarts a reveal on each data change: the content root is hidden, the flash effect spawns, and
 * after revealDelay seconds the root is shown. A newer change interrupts any reveal still running,
 * so only the latest one finishes.
 */
using solnerex.core.commands;
using System.Collections;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    public class RewardUIFlashReveal : Subscriber
    {
        [SerializeField]
        private TriggeredInstantiator flashEffect;
        [SerializeField]
        private GameObject revealRoot;
        [SerializeField]
        private float revealDelay;

        private InterruptableCommand reveal;

        private void Awake()
        {
            revealRoot.SetActive(false);
        }

        protected override void dataChanged()
        {
            base.dataChanged();

            // Interrupting first stops an older reveal from showing the root early, before the new
            // delay runs out.
            if (reveal != null && !reveal.Completed)
            {
                reveal.Interrupt();
            }

            reveal = new InterruptableCommand(revealCoroutine());
            StartCoroutine(reveal);
        }

        private IEnumerator revealCoroutine()
        {
            revealRoot.SetActive(false);

            flashEffect.Instantiate();

            if (revealDelay > 0)
            {
                var startTime = Time.time;
                // Time.time is scaled game time, so pausing the time scale also stalls the reveal.
                while (UnityEngine.Time.time < startTime + revealDelay)
                {
                    yield return null;
                }
            }

            revealRoot.SetActive(true);
        }
    }
}
