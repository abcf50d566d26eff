/*
 * Flips an Animator bool on a quick gesture. Start waits for the multitouch manager, then listens
 * to the gesture it returns for tapCount and to the start of the one for tapCount + 1, which
 * cancels. A start records the time and marks the gesture active. An end toggles only if the
 * gesture is still active, every PressFilter on this object matches its first touch, and it ended
 * within the click timeout.
 */
using System.Collections;
using System.Linq;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.input.multitouch;
using UnityEngine;

namespace solnerex.core.animation
{
    [RequireComponent(typeof (Animator))]
    class ToggleParameterOnTap : MonoBehaviour
    {
        [SerializeField]
        private string parameterName = "ComboPressed";

        private int parameterHash;
        /// <summary>
        /// NaN until the first start, so the timeout comparison is false before any gesture has
        /// begun.
        /// </summary>
        private float startTime = float.NaN;

        [SerializeField]
        private int tapCount = 3;

        private IClickConfig clickConfig;
        private Animator animator;
        private PressFilter[] pressFilters;
        private bool gestureActive;

        private IEnumerator Start()
        {
            parameterHash = Animator.StringToHash(parameterName);
            pressFilters = GetComponents<PressFilter>();
            MultitouchInputManager mtInputManager = MultitouchInputManager.Find();

            // Start is a coroutine that yields a frame at a time until the manager is ready, so
            // animator and clickConfig stay unset until then.
            while (!mtInputManager.Initialized)
            {
                yield return null;
            }

            animator = GetComponent<Animator>();
            clickConfig = InputManager.Find().GetMonoInterface<IClickConfig>();
            Gesture gesture = mtInputManager.GetGesture(tapCount);
            gesture.AddListener<GestureStartedEvent>(this.start);
            gesture.AddListener<GestureEndedEvent>(this.end);
            // Beginning the tapCount + 1 gesture clears gestureActive, so the current gesture can
            // no longer toggle.
            mtInputManager.GetGesture(tapCount + 1).AddListener<GestureStartedEvent>(cancel);
        }

        void OnDestroy()
        {
            MultitouchInputManager mtInputManager;
            // TryFind lets teardown go ahead when the manager no longer exists.
            if (Finder.TryFind(out mtInputManager))
            {
                Gesture gesture = mtInputManager.GetGesture(tapCount);
                gesture.RemoveListener<GestureStartedEvent>(this.start);
                gesture.RemoveListener<GestureEndedEvent>(this.end);
                mtInputManager.GetGesture(tapCount + 1).RemoveListener<GestureStartedEvent>(cancel);
            }
        }
        
        private void start()
        {
            this.startTime = Time.time;
            this.gestureActive = true;
        }

        private void cancel()
        {
            if (this.gestureActive)
            {
                this.gestureActive = false;
            }
        }

        private void end(GestureEndedEvent evt)
        {
            // All returns true when there are no filters, so then only the active flag and timing
            // decide. With a ClickTimeout of 0.3, an end 0.25 s after start toggles and one at 0.4
            // s does not.
            if (this.pressFilters.All(x => x.Matches(evt.Gesture.GetTouches()[0])) && 
                this.gestureActive && 
                Time.time - startTime < clickConfig.ClickTimeout)
            {
                this.gestureActive = false;
                animator.SetBool(parameterHash, !animator.GetBool(parameterHash));
            }
        }
    }
}
