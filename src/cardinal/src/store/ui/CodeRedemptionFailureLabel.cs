/*
 * On each data change, fills the label with a localized failure template whose argument is the
 * localized text for the stored FailReason key.
 */
namespace cardinal.src.store.ui
{
    using solnerex.core;
    using UnityEngine;
    using UnityEngine.UI;
    using cardinal.src.store.data;

    [RequireComponent(typeof(Text))]
    public class CodeRedemptionFailureLabel : VersionedSubscriber<CodeRedemptionData>
    {
        protected override void dirtyUpdate()
        {
            GetComponent<Text>().text = L.LT("coderedemption.failurereason.label", L.LT(this.model.FailReason));
        }
    }
}
