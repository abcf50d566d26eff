/*
 * Shows what a successful redemption granted. On each data change, the root is shown only in the
 * Success state with at least one product. A single product shows its card image and name. Several
 * products show a comma-joined name list and clear the image.
 */
namespace cardinal.src.store.components
{
    using solnerex.core.archetypes;
    using data;
    using solnerex.core.data.composition;
    using cardinal.src.ui;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using cardinal.cards.data;

    public class CodeRedemptionProductSubscriber : VersionedSubscriber<CodeRedemptionData>
    {
        [SerializeField]
        private GameObject root;

        [SerializeField]
        private ResourceSprite image;

        [SerializeField]
        private Text title;

        private void Awake()
        {
            // Hidden from the start so nothing shows before the first data update.
            this.root.SetActive(false);
        }

        protected override void dirtyUpdate()
        {
            if (this.model.State != CodeRedemptionData.States.Success || this.model.ProductsRedeemed.Count == 0)
            {
                this.root.SetActive(false);
            }
            else
            {
                this.root.SetActive(true);

                if (this.model.ProductsRedeemed.Count == 1)
                {
                    var product = this.model.ProductsRedeemed[0];
                            
                    // GetOne is used without a check, so a single redeemed product is expected to
                    // carry card image data and a name lookup.
                    this.image.AssetName = product.GetOne<CardImageData>().Image;

                    // A null name becomes an empty title.
                    this.title.text = (product.GetOne<NameLookup>().Name ?? string.Empty);
                }
                else
                {
                    // Names keep redemption order, so products A and B give the title "A, B";
                    // string.Join writes a null name as empty.
                    var entityNames = this.model.ProductsRedeemed.Select(arch => arch.GetOne<NameLookup>().Name).ToArray();

                    this.title.text = string.Join(", ", entityNames);
                    this.image.AssetName = null;
                }
            }
        }
    }
}
