using UnityEngine;

namespace solnerex.core.data.composition.subscription
{
    /// <summary>
    /// Takes its data from the SubscriptionProvider it subscribed to.
    /// </summary>
    public interface ISubscriber
    {
        DataComposition Data { get; }

        /// <summary>
        /// Called when the provider's data changes, and once on subscribing.
        /// </summary>
        void Republish();

        /// <summary>
        /// Called by the provider once a frame.
        /// </summary>
        void ManagedUpdate();

        Transform transform { get; }
    }
}
