/*
 * Sets the Animator's LastChapterInAct bool on each model change, according to whether the
 * scenario is the final child of its parent act.
 */
using UnityEngine;
using solnerex.core.progression;

namespace cardinal.src.campaign.chapterSelect
{
    [RequireComponent(typeof(Animator))]
    public class MissionIndexAnimator : Subscriber<ScenarioComponent>
    {
        Animator animator;

        void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out animator);
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            // With 5 chapters in the act, only index 4 gives true.
            var lastChapterInAct = model.Parent.Children.IndexOf(model) == (model.Parent.Children.Count - 1);
            animator.SetBool("LastChapterInAct", lastChapterInAct);
        }
    }
}
