using System;
using System.Collections;
using System.Diagnostics;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace cardinal.src.scenes.transitions
{
    /// <summary>
    /// Holds a scene transition open until SceneTransitionAnimationCompleted is called, typically
    /// from an animation event, or until the optional timeout runs out.
    /// </summary>
    public class SceneTransitionAnimator : HandleSceneTransition
    {
        [Serializable]
        public class Parameters
        {
            /// <summary>
            /// Whether or not the SceneTransitionAnimator should hold up the transition while animating.
            /// </summary>
            public bool Enabled = false;

            /// <summary>
            /// Whether or not to timeout if the animator never advances the transition.
            /// </summary>
            public bool HasTimeout = true;

            /// <summary>
            /// How long to wait before moving on. Should only be used in extreme cases where the system
            /// controlling the previous scene becomes unavailable, thus blocking its destruction.
            /// Leave at default when not used (falls back on the default Hydra transition frequency).
            /// </summary>
            public float Timeout = 60f;

            /// <summary>
            /// Invoked when the transition begins.
            /// </summary>
            public UnityEvent OnTransitionEvent;

            /// <summary>
            /// The Layer in the CameraFader configuration list against which this transition should execute.
            /// </summary>
            [Range(0, 9)]
            public int Layer = 1;
        }

        [SerializeField]
        private Parameters fadeInParameters;

        [SerializeField]
        private Parameters fadeOutParameters;

        private bool transitioning;

        protected override IEnumerator fadeIn()
        {
            yield return null; // skip 1 frame so the other systems have a chance to run their fade in configurations

            if (!fadeInParameters.Enabled || !gameObject.activeInHierarchy)
            {
                yield break;
            }

            transitioning = true;
            fadeInParameters.OnTransitionEvent.Invoke();

            // For example, a Timeout of 60 started at Time.time 10 gives up at 70. The deadline
            // uses scaled time, so a time scale of zero means it never arrives.
            float endTime = Time.time + fadeInParameters.Timeout;
            while (transitioning)
            {
                if (fadeInParameters.HasTimeout && Time.time >= endTime)
                {
                    // timedOut clears transitioning, so the loop ends on the next pass.
                    timedOut(true);
                }

                yield return null;
            }
        }

        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
        {
            yield return null; // skip 1 frame so the other systems have a chance to run their fade out configurations

            if (!fadeOutParameters.Enabled || !gameObject.activeInHierarchy)
            {
                yield break;
            }

            // fadeIn and fadeOut share this one flag, so overlapping them on the same component
            // would let a single completion callback end both.
            transitioning = true;
            fadeOutParameters.OnTransitionEvent.Invoke();

            float endTime = Time.time + fadeOutParameters.Timeout;
            while (transitioning)
            {
                if (fadeOutParameters.HasTimeout && Time.time >= endTime)
                {
                    timedOut(false);
                }

                yield return null;
            }
        }

        private void timedOut(bool fadingIn)
        {
            UnityEngine.Debug.LogWarning(
                $"Scene Transition Animator on {name} timed out while fading {(fadingIn ? "in" : "out")}! Did you forget to add an animation event or behavior to SceneTransitionAnimationCompleted?",
                this);
            transitioning = false;
        }

        public void SceneTransitionAnimationCompleted()
        {
            // A completion that arrives when no transition is running is logged and otherwise
            // ignored.
            if (!transitioning)
            {
                UnityEngine.Debug.LogWarning(
                    $"Scene Transition Animator on {name} received AnimationCompleted callback but was not transitioning!",
                    this);
            }
            else
            {
                transitioning = false;
            }
        }

        public override int FadeInLayer { get { return fadeInParameters.Layer; } }
        public override int FadeOutLayer { get { return fadeOutParameters.Layer; } }
    }
}
