/*
 * Fires the animator's Nudge trigger to draw attention to a minimized reveal. It nudges on a
 * primary click that ends more than one second after minimizing. It also nudges repeatedly once
 * the reveal has stayed minimized for idleSeconds, at most once per nudgeIntervalSeconds. Start
 * waits for the RevealControl, takes its model and subscribes to press-ended events, which
 * OnDestroy removes. Update tracks changes into and out of the minimized state, and NaN timestamps
 * mark "not minimized" and "not yet nudged".
 */
using System.Collections;
using UnityEngine;
using solnerex.core;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;

namespace cardinal.src.match.selection.revealDialog
{
    [RequireComponent(typeof(Animator))]
    public class RevealNudge : MonoBehaviour
    {
        private const string NUDGE = "Nudge";

        private Animator animator;

        private RevealModel model;
        private IClickConfig clickConfig;

        /// <summary>
        /// Starts false, so a model that is already minimized counts as a fresh change on the first
        /// Update and records lastMinimize.
        /// </summary>
        private bool previousMinimized;

        [SerializeField]
        private float idleSeconds = 10.0f;

        [SerializeField]
        private float nudgeIntervalSeconds = 1.0f;

        /// <summary>
        /// NaN while not minimized; set to Time.time on the frame the model becomes minimized.
        /// </summary>
        private float lastMinimize = float.NaN;
        private float lastNudge = float.NaN;

        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out animator);
            // Clears any trigger left set before this component starts.
            animator.ResetTrigger(NUDGE);
        }

        private IEnumerator Start()
        {
            RevealControl control = Finder.FindOrThrow<RevealControl>();

            while (!control.Initialized)
            {
                yield return null;
            }

            this.model = control.Model;

            InputManager input = Finder.FindOrThrow<InputManager>();
            input.AddListener<PressEndedEvent>(pressEnded);
            clickConfig = input.GetMonoInterface<IClickConfig>();
        }

        private void OnDestroy()
        {
            InputManager.Find().RemoveListener<PressEndedEvent>(pressEnded);
        }

        private void pressEnded(PressEndedEvent evt)
        {
            Press press = evt.Press;
            // A press is ignored unless the reveal has been minimized for over one second, as
            // measured from Update's recorded time.
            if (this.model.State == RevealState.Minimized &&
                !float.IsNaN(this.lastMinimize) && 
                Time.time > this.lastMinimize + 1.0f && 
                press.IsPrimaryPress() && press.IsClick(clickConfig))
            {
                nudge();
            }
        }

        private void nudge()
        {
            this.animator.SetTrigger(NUDGE);
        }

        private void Update()
        {
            if (this.model != null)
            {
                bool currentMinimized = this.model.State == RevealState.Minimized;
                if (this.previousMinimized != currentMinimized)
                {
                    // On every change of minimized state, any queued trigger and the nudge timer
                    // are reset, so the idle countdown restarts.
                    this.previousMinimized = currentMinimized;
                    this.animator.ResetTrigger(NUDGE);

                    this.lastNudge = float.NaN;

                    if (currentMinimized)
                    {
                        this.lastMinimize = Time.time;
                    }
                    else
                    {
                        this.lastMinimize = float.NaN;
                    }
                }

                // Example: idleSeconds 10 and nudgeIntervalSeconds 1, minimized at t=5: the first
                // nudge comes on the first frame after t=15, then again each frame past one second
                // after the last.
                if (!float.IsNaN(this.lastMinimize) &&
                    Time.time > this.lastMinimize + this.idleSeconds)
                {
                    if (float.IsNaN(this.lastNudge) ||
                        (Time.time > this.lastNudge + this.nudgeIntervalSeconds))
                    {
                        this.lastNudge = Time.time;
                        nudge();
                    }
                }
            }
        }
    }
}
