/*
 * Sets the ResourceSprite's asset to the icon of the card set of the first stack found in the
 * family model. dirtyUpdate walks the family indices until one yields a stack and builds the asset
 * name from that card's set value.
 */
using UnityEngine;
using cardinal.src.ui;
using cardinal.src.cardsScreen.data;
using hydra.deckeditor;
using solnerex.core.data.composition;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof(ResourceSprite))]
    class CardSetIconRenderer : VersionedSubscriber<CardFamilyData>
    {
        ResourceSprite sprite;

        void Awake()
        {
            sprite = gameObject.GetComponentOrThrow<ResourceSprite>();
        }

        protected override void dirtyUpdate()
        {
            ArchetypeStack tmp = null;
            var found = false;
            for (int i = 0; i < Model.Count; i++)
            {
                tmp = Model.GetStackByFamilyIndex(i, out found);
                if (found)
                {

                    var cardSetData = tmp.Archetype.GetOne<HydraCardSetData>();
                    if (cardSetData.CardSet != null)
                    {
                        sprite.AssetName = string.Format("set.{0}.icon", cardSetData.CardSet.Value);
                    }
                    // Stops at the first found stack even when it has no set, which leaves the
                    // sprite's previous asset in place and never checks later stacks.
                    break;
                }
            }
        }
    }
}
