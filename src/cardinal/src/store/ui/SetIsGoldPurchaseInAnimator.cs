/*
 * Sets the Animator's IsGoldPurchase bool each time the product changes: true when the product has
 * no RMT price, false when it has one.
 */
using UnityEngine;

namespace cardinal.src.store.ui
{
    //----------------------------------------------------------------------------	
    [RequireComponent(typeof(Animator))]
    class SetIsGoldPurchaseInAnimator : Subscriber<HydraProductData>
    {
        //============================================================================
        protected override void modelChanged()
        {
            GetComponent<Animator>().SetBool("IsGoldPurchase", !model.HasRmtPrice);
        }
    }
}
