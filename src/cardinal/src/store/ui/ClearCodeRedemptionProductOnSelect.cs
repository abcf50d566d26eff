/*
 * UI event handler that resets the shared redemption data to Ready, clearing products and reason.
 */
namespace cardinal.src.store.ui
{
    using cardinal.src.store.data;

    public class ClearCodeRedemptionProductOnSelect : Subscriber<CodeRedemptionData>
    {
        public void Event_ClearRedeemedProduct()
        {
            model.Reset();
        }
    }
}
