/*
 * Fires notOwned when the lock reason says the story node was not purchased and owned otherwise,
 * so scene objects can toggle purchase-related visuals.
 */
using cardinal.src.stories.data;
using UnityEngine.Events;

namespace cardinal.src.stories.storylanding
{
    public class StoryNodeNotOwnedRenderer : VersionedSubscriber<StoryNodeLockReasonData>
    {
        [UnityEngine.SerializeField]
        UnityEvent notOwned;
        [UnityEngine.SerializeField]
        UnityEvent owned;

        protected override void dirtyUpdate()
        {
            if (Model.NotPurchased)
            {
                notOwned.Invoke();
            }
            else
            {
                owned.Invoke();
            }
        }
    }
}
