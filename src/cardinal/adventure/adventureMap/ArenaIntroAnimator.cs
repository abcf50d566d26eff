/*
 * Drives the required Animator: StartIntro fires the "Start" trigger and SetFeatureMatch sets the
 * "FeatureMatch" bool, using the Animator fetched in Awake.
 */
using UnityEngine;

namespace cardinal.adventure.adventureMap
{
    [RequireComponent(typeof(Animator))]
    public class ArenaIntroAnimator : MonoBehaviour
    {
        private Animator animator;
        
        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out animator);
        }
        
        public void StartIntro()
        {
            animator.SetTrigger("Start");
        }

        public void SetFeatureMatch(bool value)
        {
            animator.SetBool("FeatureMatch", value);
        }
    }
}
