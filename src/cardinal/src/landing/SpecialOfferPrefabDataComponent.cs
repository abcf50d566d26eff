/*
 * Describes a special-offer store item: the constructor builds a SpecialOfferData from the promo
 * fields and the product, and configureInstance hands the offer's composition to the
 * SubscriptionProvider on the instantiated prefab.
 */
using cardinal.src.data;
using cardinal.src.store.data;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.landing
{
  public class SpecialOfferPrefabDataComponent : StoreItemPrefabDataComponent
  {
    public readonly SpecialOfferData Offer;

    public SpecialOfferPrefabDataComponent(SelectableListItem prefab, HydraProductData product, string promoImage, string storeListImage, string title, string subtitle, string description, List<ArchetypeID> promoCards) : base(prefab, product, null)
    {
      Offer = new SpecialOfferData(product, promoImage, storeListImage, title, subtitle, description, promoCards);
      new DataComposition(Offer, product.Clone());
    }

    protected override void configureInstance()
    {
      // Throws if the instance has no SubscriptionProvider.
      GameObjectUtil.GetComponentOrThrow<SubscriptionProvider>(Instance).Data = Offer.Composition;
    }
  }
}
