/*
 * Filter that keeps only store entries whose product data can be bought. Any gold price passes,
 * even zero; otherwise the product's catalog entry must be purchaseable.
 */
using cardinal.data;
using cardinal.filters;
using solnerex.core.data.composition;
using hydra.attributes;

namespace cardinal.src.store
{
    public class StoreHasPriceFilter : IDataCompositionFilter
    {
        private readonly ProductsProvider productsProvider;

        public StoreHasPriceFilter(ProductsProvider productsProvider)
        {
            this.productsProvider = productsProvider;
        }

        public bool FilterComposition(IDataComposition composition)
        {
            var hasPrice = false;
            HydraProductData product;
            // Compositions without product data, and products with neither a gold price nor a
            // product ID, are filtered out.
            if (composition.TryGetOne<HydraProductData>(out product))
            {
                var goldCost = 0;
                if (product.Price.TryGetValue(HydraAttributes.GoldCurrency.Key, out goldCost))
                {
                    hasPrice = true;
                }
                else
                {
                    string id = null;
                    if (product.TryGetProductID(out id))
                    {
                        hasPrice = productsProvider.Store.Catalog[id].Purchaseable;
                    }
                }
            }
            return hasPrice;
        }

        /// <summary>
        /// The filter is always on, and assigning FilterEnabled throws InvalidOperationException.
        /// </summary>
        public bool FilterEnabled { get { return true; } set { throw new System.InvalidOperationException(); } }
    }
}
