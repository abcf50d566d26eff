using solnerex.core;

using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions {
    /// <summary> 
    /// Used with animation events to toggle the clickshield.
    /// </summary>
    /// <para>
    /// Client-side animations can invoke the following via animation event:
    /// <para>
    /// <see cref="Event_EnableClickShield"/>: Enables the clickshield.  Escape
    /// key and back key input all blocked until the clickshield is disabled.
    /// </para>
    /// <para>
    /// <see cref="Event_DisableClickShield"/>: Disables the clickshield, and also
    /// unblocks the 'escape' key and 'back' key input.
    /// </para>
    /// </para>
    public class SetTransitionClickShieldFromAnimation : MonoBehaviour {

        /// <summary>
        /// When set, animation toggles go through the shield's semaphore; otherwise a disable only
        /// takes effect if the count is already zero.
        /// </summary>
        [SerializeField]
        private bool overrideOtherTransitions;

        private SceneTransitionClickShield clickShield;

        private void Start() {
            Finder.FindOrThrow(out clickShield);
        }

        public void Event_EnableClickShield() {
            clickShield.SetClickShieldStatus(true, overrideOtherTransitions);
        }
        public void Event_DisableClickShield() {
            clickShield.SetClickShieldStatus(false, overrideOtherTransitions);
        }

        /// <summary>
        /// Kept so animation events using the misspelt name still work; logs an error and forwards.
        /// </summary>
        public void Event_DisabeClickShield() {
            Debug.LogErrorFormat(this, "Typo in event on {0}! Change 'Event_DisabeClickShield' to 'Event_DisableClickShield'", name);
            Event_DisableClickShield();
        }
    }
}
