using System.Collections;


using UnityEngine;

namespace cardinal.src.rewards.rendering {
    /// <summary>
    /// Provides model data for packs
    /// </summary>
    /// <para>
    /// Passes reward data to a <see cref="SubscriptionProvider"/>, to be distributed
    /// to any component subscription providers on the same network in
    /// the object tree... such as <see cref="RewardsScrollRenderer"/>.
    /// </para>
    public class ScrollDataProvider : MonoBehaviour {

        [SerializeField]
        private SubscriptionProvider provider;

        [SerializeField]
        private Reward3DController controller;

        /// <summary>
        /// Start as a coroutine waits, one frame at a time, until the controller reports a play
        /// request, so subscribers never receive a composition before playback is asked for.
        /// </summary>
        private IEnumerator Start() {
            while(!controller.PlayRequested) {
                yield return null;
            }

            // Set exactly once; later changes to the controller's composition are not forwarded.
            provider.Data = controller.RewardComposition;
        }
    }
}
