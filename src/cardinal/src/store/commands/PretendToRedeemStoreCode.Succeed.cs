namespace cardinal.src.store.commands
{
    using System.Collections;
    using System.Linq;
    using solnerex.core.archetypes;

    public partial class PretendToRedeemStoreCode
    {
        /// <summary>
        /// After a random wait, redeems the two-card pack product, and the one-ticket product as
        /// well when asked; throws if the archetypes hold no such product.
        /// </summary>
        private IEnumerator succeed(bool withTicket = false)
        {
            yield return randomWait();

            var products = Archetypes.Find().All.Values;
            addRedeemedProduct(products.First(isTwoPacks));
            if (withTicket)
            {
                addRedeemedProduct(products.First(isTicket));
            }

            Succeeded = true;
        }
    }
}
