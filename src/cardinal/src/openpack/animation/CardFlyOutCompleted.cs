using UnityEngine;

namespace cardinal.src.openpack.animation
{
    // This class registers the end of the card flyout state.
    class CardFlyOutCompleted : StateMachineBehaviour
    {
        /// <summary>
        /// Tells the PackOpenManager on the same object that the cards have flown out, which clears
        /// its hasCards flag.
        /// </summary>
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.gameObject.GetComponent<PackOpenManager>().FlyOutComplete();
        }
    }
}
