using System.Collections;

using cardinal.src.common;

using solnerex.core;
using solnerex.core.ui.ugui.tooltips;

using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions {

    /// <summary> Clickshield component for scene transitions.  </summary>
    /// <para>
    /// Provides a streamlined interface for toggling the state of a clickshield, determining the corresponding state
    /// of <see cref="EventNotifierManager"/>, which latently blocks 'escape' key and 'back' key input when the clickshield is active.
    /// </para>
    public class SceneTransitionClickShield : MonoBehaviour, IHandleSceneTransition, IHandleScreenIntroTransition, IHandleScreenOutroTransition {

        [SerializeField]
        private BoxCollider clickShield;

        [SerializeField]
        private EventSystemTooltipProcessor tooltipProcessor;

        /// <summary>
        /// Counts semaphore raises minus lowers; the shield drops only while this is zero.
        /// </summary>
        private int semaphore;

        private SceneTransitionProvider provider;
        private EventNotifierManager eventNotifierManager;
        private bool blockingEvents;
        private bool initialized;

        /// <summary>
        /// Raised with the semaphore on creation, so the scene starts shielded until the matching
        /// FadeIn lowers it.
        /// </summary>
        private void Awake() {
            eventNotifierManager = EventNotifierManager.FindOrThrow();
            provider = Finder.FindOrThrow<SceneTransitionProvider>();
            provider.RegisterSceneTransition(this);
            SetClickShieldStatus(true, true);
        }

        private void Start() {
            initialized = true;
        }

        /// <summary>
        /// Releases the key blocks on destroy so escape and back are not left blocked after the
        /// shield is gone.
        /// </summary>
        private void OnDestroy() {
            provider.UnregisterSceneTransition(this);
            setEscapeBlockedStatus(false);
        }

        /// <summary>
        /// Enables or disables the clickshield, and potentially uses a semaphore to enable/disable the clickshield safely.
        /// </summary>
        /// <param name="shieldsUp">Boolean flag to enable/disable the clickshield.  If <see cref="shieldsUp"/> is <c>true</c>
        /// input raycasting should be blocked, as well as 'escape' key and 'back' key input.</param>
        /// <param name="useSemaphore">Boolean flag to specify whether or not the clickshield should wait until the number of
        /// actions equals zero.  If two  actions are passed in subsequent frames, one of which is to enable the clickshield,
        /// and on to disable the clickshield, we would not want the clickshield to disable then immediately enable, which
        /// is the risk we run when disabling the clickshield, then enabling it on the next frame.  Thus, the semaphore
        /// tracks the number of clickshield actions, and only clears the clickshield if the number of actions equals
        /// zero</param>
        public void SetClickShieldStatus(bool shieldsUp, bool useSemaphore = false) {
            // Without the semaphore the count is untouched; a lower then only clears the shield if
            // the count is already zero.
            if(useSemaphore) {
                if(shieldsUp) {
                    semaphore++;
                } else {
                    semaphore--;
                }
            }
            // Raising always applies, even if already up; lowering is ignored while any counted
            // raise remains, e.g. two raises and one lower keep it up.
            if(shieldsUp) {
                clickShield.enabled = true;
                setEscapeBlockedStatus(true);
                tooltipProcessor.TooltipsAllowed = false;
            } else if(semaphore == 0) {
                clickShield.enabled = false;
                setEscapeBlockedStatus(false);
                tooltipProcessor.TooltipsAllowed = true;
            }
        }

        /// <summary>
        /// blockingEvents makes block and unblock idempotent, so repeated calls never register the
        /// same block twice.
        /// </summary>
        private void setEscapeBlockedStatus(bool shieldsUp) {
            if(shieldsUp) {
                if(!blockingEvents) {
                    // The instance ID keys the block, so only this shield's own blocks are lifted.
                    eventNotifierManager.Block("EscapePressed", GetInstanceID());
                    eventNotifierManager.Block("BackPressed", GetInstanceID());
                    blockingEvents = true;
                }
            } else {
                if(blockingEvents) {
                    eventNotifierManager.UnBlock("EscapePressed", GetInstanceID());
                    eventNotifierManager.UnBlock("BackPressed", GetInstanceID());
                    blockingEvents = false;
                }
            }
        }

        /// <summary>
        /// Both completion flags report only whether Start has run; the fades themselves finish on
        /// the same frame they begin.
        /// </summary>
        public bool FadeInComplete {
            get {
                return initialized;
            }
        }

        public bool FadeOutComplete {
            get {
                return initialized;
            }
        }

        /// <summary>
        /// Clickshield is always up on fade out
        /// </summary>
        /// <param name="targetSceneType">Unused</param>
        /// <returns></returns>
        public IEnumerator FadeOut(SceneTransitionType targetSceneType) {
            // Waits for Start, so the shield change never happens before initialization.
            while(!initialized) {
                yield return null;
            }
            SetClickShieldStatus(true, true);
        }
        /// <summary>
        /// Clickshield relinquished on fade-in.
        /// </summary>
        /// <returns></returns>
        public IEnumerator FadeIn() {
            while(!initialized) {
                yield return null;
            }
            SetClickShieldStatus(false, true);
        }

        /// <summary>
        /// Layer 9 for both directions.
        /// </summary>
        public int FadeOutLayer {
            get { return 9; }
        }

        public int FadeInLayer {
            get { return 9; }
        }

        public int Layer {
            get { return FadeInLayer; }
        }
    }
}
