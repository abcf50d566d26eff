/*
 * Runs an Animator only while a dedication or bank prompt is shown and the results are not. In
 * Awake, this component disables itself, leaving the animator untouched, unless the animator
 * starts enabled and the quality level is 0. Update then sets the animator's enabled state every
 * frame.
 */
using solnerex.core;
using UnityEngine;
using zen.src.match.monobehaviours;

namespace zen.match.renderer {
    [RequireComponent(typeof(Animator))]
    public class DisableAnimatorUnderPrompt : MonoBehaviour {
        AnchorProvider dialogs;
        Animator targetAnimator;

        void Awake() {
            dialogs = Finder.FindOrThrow<AnchorProvider>();
            targetAnimator = GetComponent<Animator>();

            if (!targetAnimator.enabled || QualitySettings.GetQualityLevel() != 0) {
                enabled = false;
            }
        }

        void Update() {
            var desiredState = (dialogs.dedicationShown || dialogs.bankShown) && !dialogs.resultsShown;

            // Writes the enabled state only when it differs from the desired one.
            if (desiredState != targetAnimator.enabled) {
                targetAnimator.enabled = desiredState;
            }
        }
    }
}
