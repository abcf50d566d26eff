/*
 * Animator state behaviour that, on entering its state, tells the animated object's
 * Lockable3DFeatureButton that its intro has finished.
 */
using UnityEngine;

namespace cardinal.src.landing
{
    class Lockable3DFeatureButtonIntroComplete : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var button = animator.GetComponent<Lockable3DFeatureButton>();
            if (button != null) button.IntroComplete();
        }
    }
}
