/*
 * Fires notReleased while the lock reason reports the story node as unreleased and released
 * otherwise, letting inspector-wired listeners show or hide release-related visuals.
 */
using cardinal.src.stories.data;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.stories.storylanding
{
    public class StoryNodeNotReleasedRenderer : VersionedSubscriber<StoryNodeLockReasonData>
    {
        [SerializeField]
        UnityEvent notReleased;
        [SerializeField]
        UnityEvent released;

        protected override void dirtyUpdate()
        {
            if (Model.NotReleased)
            {
                notReleased.Invoke();
            }
            else
            {
                released.Invoke();
            }
        }
    }
}
