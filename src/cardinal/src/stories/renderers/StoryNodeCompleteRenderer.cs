/*
 * Turns a story node's state into one of two inspector-wired events: completed fires only for the
 * Completed state, and notCompleted fires for every other state, on each dirty update.
 */
using cardinal.src.stories.data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace cardinal.src.stories.renderers
{
    public class StoryNodeCompleteRenderer : VersionedSubscriber<StoryNodeComponent>
    {
        [SerializeField]
        private UnityEvent notCompleted;
        [SerializeField]
        private UnityEvent completed;

        protected override void dirtyUpdate()
        {
            if (Model.State == messages.State.Completed)
            {
                completed.Invoke();
            }
            else
            {
                notCompleted.Invoke();
            }
        }
    }
}
