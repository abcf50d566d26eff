/*
 * Fires notProgressed or progressed from the node's lock reason. When a Text is assigned, it also
 * shows the display text of the progression prerequisite, or clears the text.
 */
using cardinal.src.stories.data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace cardinal.src.stories.storylanding
{
    public class StoryNodeNotProgressedRenderer : VersionedSubscriber<StoryNodeLockReasonData>
    {
        [SerializeField]
        UnityEvent notProgressed;
        [SerializeField]
        UnityEvent progressed;
        [SerializeField]
        Text reason;

        protected override void dirtyUpdate()
        {
            if (Model.NotProgressed)
            {
                notProgressed.Invoke();

                // The reason label is optional; both branches check it, so a renderer without one
                // still fires its events.
                if(reason != null)
                {
                    reason.text = Model.ProgressionPrerequisite.DisplayText;
                }
            }
            else
            {
                progressed.Invoke();

                if (reason != null)
                {
                    reason.text = string.Empty;
                }
            }
        }
    }
}
