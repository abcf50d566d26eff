/*
 * Fires onLocked only when the story node's state is Locked; every other state, Completed
 * included, counts as available and fires onAvailable.
 */
using cardinal.src.stories.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace cardinal.src.stories.storylanding
{
    public class StoryScenarioAvailabilityRenderer : VersionedSubscriber<StoryNodeComponent>
    {
        [SerializeField]
        UnityEvent onLocked;
        [SerializeField]
        UnityEvent onAvailable;

        protected override void onEnable()
        {
            // Re-applies the current state whenever the object is enabled again, and skips this
            // while no model has been assigned yet.
            if(Model != null)
            {
                dirtyUpdate();
            }
        }

        protected override void dirtyUpdate()
        {
            if (Model.State != messages.State.Locked)
            {
                onAvailable.Invoke();
            }
            else
            {
                onLocked.Invoke();
            }
        }
    }
}
