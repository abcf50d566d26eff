/*
 * Keeps a serialized behaviour enabled only while the subscribed card data is premium, on each
 * dirty update. It writes enabled only when the value differs, and does nothing until both the
 * behaviour and the model are set.
 */
using UnityEngine;

namespace cardinal.src.assets
{
    public class PremiumCardHandler : VersionedSubscriber<PremiumCardData>
    {
        [SerializeField]
        private MonoBehaviour premiumOnlyBehaviour;

        protected override void dirtyUpdate()
        {
            if (premiumOnlyBehaviour != null && model != null && premiumOnlyBehaviour.enabled != model.IsPremium)
            {
                premiumOnlyBehaviour.enabled = model.IsPremium;
            }
        }
    }
}
