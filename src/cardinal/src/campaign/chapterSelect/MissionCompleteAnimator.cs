/*
 * Sets the Animator's Available bool from the subscribed scenario on each model change, and
 * completed scenarios also count as available.
 */
using UnityEngine;
using solnerex.core.progression;

namespace cardinal.src.campaign.chapterSelect
{
    [RequireComponent(typeof(Animator))]
    public class MissionCompleteAnimator : Subscriber<ScenarioComponent>
    {
        Animator animator;

        void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out animator);
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            animator.SetBool("Available", model.Available || model.Completed);
        }
    }
}
