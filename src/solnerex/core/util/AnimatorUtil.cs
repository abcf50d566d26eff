/*
 * Extension methods that set an Animator bool, float, integer or trigger with warning logging
 * switched off for just that call. All four follow the same steps: save logWarnings, clear it, set
 * the parameter, then restore it.
 */
using UnityEngine;

namespace solnerex.core.util
{
    public static class AnimatorUtil
    {
        public static void SetBoolQuietly(this Animator animator, string name, bool value) {
            bool previousLogWarnings = animator.logWarnings;
            animator.logWarnings = false;
            animator.SetBool(name, value);
            // Restoring the saved value instead of true keeps an animator that already had
            // warnings off silent.
            animator.logWarnings = previousLogWarnings;
        }

        public static void SetFloatQuietly(this Animator animator, string name, float value) {
            bool previousLogWarnings = animator.logWarnings;
            animator.logWarnings = false;
            animator.SetFloat(name, value);
            animator.logWarnings = previousLogWarnings;
        }
        public static void SetIntegerQuietly(this Animator animator, string name, int value) {
            bool previousLogWarnings = animator.logWarnings;
            animator.logWarnings = false;
            animator.SetInteger(name, value);
            animator.logWarnings = previousLogWarnings;
        }
        public static void SetTriggerQuietly(this Animator animator, string name) {
            bool previousLogWarnings = animator.logWarnings;
            animator.logWarnings = false;
            animator.SetTrigger(name);
            animator.logWarnings = previousLogWarnings;
        }

    }
}
