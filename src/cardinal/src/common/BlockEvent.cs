/*
 * While this component is enabled it blocks the named event on the scene's EventNotifierManager,
 * keyed by its instance ID, and it lifts the block when disabled. Awake finds the manager before
 * OnEnable first uses it.
 */
using UnityEngine;

namespace cardinal.src.common
{
    class BlockEvent : MonoBehaviour
    {
        [SerializeField]
        private string eventName;

        EventNotifierManager eventNotifierManager;

        void Awake()
        {
            eventNotifierManager = EventNotifierManager.FindOrThrow();
        }

        void OnEnable()
        {
            eventNotifierManager.Block(eventName, GetInstanceID());
        }

        void OnDisable()
        {
            eventNotifierManager.UnBlock(eventName, GetInstanceID());
        }
    }
}
