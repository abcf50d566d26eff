/*
 * Shows the starter pack offer dialog in the store and, if the player accepts, buys the offer
 * through the promo button. The coroutine clears the preference flag, looks the offer up among the
 * special offers by a fixed archetype ID, and shows a dialog. The dialog's data carries a
 * return-data object that is read for the clicked button once the dialog command has been yielded
 * on.
 */
namespace cardinal.src.store
{
    using UnityEngine;
    using solnerex.core.archetypes;
    using cardinal.data;
    using cardinal.src.store.ui;
    using solnerex.core.commands;
    using solnerex.core.data.composition;
    using System.Collections;
    using System.Linq;
    using cardinal.preferences;
    using cardinal.src.prefabs;
    using cardinal.src.ui.commands;

    public class StoreScene : MonoBehaviour
    {
        [SerializeField]
        private PromoButton promoButton;

        private IEnumerator showStarterPackNag()
        {
            // The flag is cleared before the lookup, so the nag is not shown again even when the
            // offer is missing and the coroutine exits early.
            Prefs.ShowStarterPackNag.Set(false);

            var starterID = new ArchetypeID("6cdf6760-63f0-11e6-bdf4-0800200c9a66");
            var starterPack = ProductsProvider.Find().SpecialOffers.FirstOrDefault(x => x.ArchetypeID.Equals(starterID));
            if (starterPack == null)
                yield break;

            var returnData = new DialogReturnData();

            yield return CommandUtil.Execute(
                new ShowDialog(
                    CommonDialogs.Find().GetDialog("StarterPackNag"),
                    new DataComposition(
                        returnData,
                        starterPack.Clone()
                        )
                    )
                );

            // Button index 0 counts as acceptance; any other index leaves the offer unbought. The
            // first price is selected before the purchase starts.
            if (returnData.ClickedButtonIndex == 0)
            {
                starterPack.SelectPrice(0);
                promoButton.PerformPurchaseWithoutClick(starterPack);
            }
        }
    }
}
