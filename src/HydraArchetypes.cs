/*
 * Builds an ArchetypeComponent from an archetype ID and its attributes, attaching data components
 * according to what the attributes hold. Every archetype first gets name, tags, color, image and
 * set data through a DataComposition. When a card type is present, it gets cost, stats, keyword,
 * text, search and other card components, with extra data for enchantments and for spells carrying
 * the Shout subtype. When a product type is present, it gets pack, permit, openable, sort and
 * product data, plus special-offer data for decks that name both a display archetype and a deck
 * list.
 */
using System;

using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.wargServer;

using hydra.attributes;
using hydra.enums;

using cardinal.src;
using cardinal.src.data;
using cardinal.src.cardsScreen;
using cardinal.store;
using cardinal.src.commerce.permits;
using cardinal.cards.data;
using cardinal.data;

using System.Linq;
public class HydraArchetypes : IArchetypeFactory
{
    #region IArchetypeFactory
    /// <summary>
    /// The interface call forwards to the static Create, so both entry points build identical
    /// archetypes.
    /// </summary>
    ArchetypeComponent IArchetypeFactory.Create(ArchetypeID archetypeID, MutableAttributes attributes)
    {
        return Create(archetypeID, attributes);
    }
    #endregion

    public static ArchetypeComponent Create(ArchetypeID archetypeID, MutableAttributes attributes)
    {
        // The archetype is created first so it can be a member of the composition and be passed to
        // ArchetypeGameText and HangerDisplayText below.
        ArchetypeComponent archetype = new ArchetypeComponent(archetypeID, attributes);

        new DataComposition(new DataComponent[]
        {
            archetype,
            new NameData(attributes.GetAttribute<LocalizableText>(HydraAttributes.Name)),
            new ArchetypeTags(attributes),
            new AttributeColorData(attributes.GetAttribute<Colors[]>(HydraAttributes.HydraColorList)),
            new cardinal.cards.data.CardImageData(attributes), 
            new HydraCardSetData(attributes),
        });

        // A non-null card type decides whether card components are added.
        CardTypes? cardType  = attributes.GetAttribute<CardTypes?>(HydraAttributes.HydraCardType).Value;
        if (cardType != null)
        {
            // Kept in a local because ArchetypeGameText is given this same keyword instance.
            HydraKeywordData keywordData = new HydraKeywordData(attributes);
            archetype.Add(new DataComponent[]
            {
                new HydraCardTypeData(attributes), 
                new HydraCost(attributes.GetAttribute<int?>(HydraAttributes.HydraCost)),
                new HydraHealth(attributes), 
                new HydraStrength(attributes), 
                new HydraRenderModeData(attributes), 
                keywordData,
                new ArchetypeGameText(archetype, keywordData), 
                new HydraAdditionalHangersData(attributes.GetAttribute<string[]>(HydraAttributes.HydraAdditionalHangers)),
                new HydraRarityData(attributes), 
                new CardProgressionData(attributes),
                new HangerDisplayText(archetype),
                new HydraEdictCharges(attributes),
                new TextSearchData(L.Localizer, Finder.FindOrThrow<TextSearchProvider>(),
                                       attributes.GetAttribute<LocalizableText>(HydraAttributes.AdditionalSearchTokens),
                                       attributes.GetAttribute<ArchetypeID[]>(HydraAttributes.HydraReferencedArchs)),
                new PremiumCardData(attributes.GetAttribute<bool?>(HydraAttributes.IsPremium)),
                new HydraSuppressEffectData(attributes),
            });
            if (cardType.Value == CardTypes.Enchantment)
            {
                archetype.Add<HydraEdictCharges>(new HydraEdictCharges(attributes));
            }
            else if (cardType.Value == CardTypes.Spell)
            {
                // A null subtype list means no shout data is added.
                Subtypes[] subtypes = attributes.GetAttribute<Subtypes[]>(HydraAttributes.HydraSubtypeList).Value;
                if (subtypes != null)
                {
                    if (subtypes.Contains(Subtypes.Shout))
                    {
                        archetype.Add<ShoutCardData>(new ShoutCardData(attributes));

                    }

                }
            }
        }
        IAttribute<ProductTypes?> productType = attributes.GetAttribute<ProductTypes?>(HydraAttributes.ProductType);

        if (productType.Value != null)
        {
            // Fetched for every product type because both the pack branch and the product data
            // below read it.
            MutableAttribute<int?> numCards = attributes.GetAttribute<int?>(HydraAttributes.NumberOfCardsInBooster);
            if (productType.Value == ProductTypes.Packs)
            {
                archetype.Add<PackData>(new PackData(attributes, archetypeID));
                if (StoreUtils.GetStoreCategory(productType.Value.Value) == StoreCategory.Packs)
                {
                    // This writes into the mutable attribute itself, so the product data below,
                    // and any other reader, sees a count of 1.
                    numCards.Value = 1;
                }
            }
            else if (productType.Value == ProductTypes.Collectibles)
            {
                // Collectibles and campaigns both get crafting permits from the same attribute.
                archetype.Add<CraftingPermitData>(new CraftingPermitData(attributes.GetAttribute<CraftingPermitInfo[]>(HydraAttributes.CraftingPermitFor)));
            }
            else if (productType.Value == ProductTypes.Campaigns)
            {
                archetype.Add<CraftingPermitData>(new CraftingPermitData(attributes.GetAttribute<CraftingPermitInfo[]>(HydraAttributes.CraftingPermitFor)));
            }
            MutableAttribute<WargTime?> openableOnDateAttribute = attributes.GetAttribute<WargTime?>(HydraAttributes.OpenableOnDate);
            // Openable data is attached only when a date is set.
            if (openableOnDateAttribute.Value != null)
            {
                archetype.Add<OpenableData>(new OpenableData(openableOnDateAttribute));
            }
            archetype.Add<SortOrderData>(new SortOrderData(attributes));
            // The card count uses the stored value only when it is positive. For example, null or
            // 0 gives 1, 15 gives 15, and a pack in the Packs store category already gives 1.
            archetype.Add<HydraProductData>(new HydraProductData(productType, (archetypeID).ToString(),
               numCards != null && numCards.Value != null && numCards.Value > 0 ? numCards.Value.Value : 1, attributes));
            if (productType.Value == ProductTypes.Decks)
            {
                ArchetypeID displayArchetype = attributes.GetAttribute<ArchetypeID>(HydraAttributes.DisplayArchetype).Value;
                ArchetypeID[] deckArchetypeList = attributes.GetAttribute<ArchetypeID[]>(HydraAttributes.DeckArchetypeList).Value;
                // Both values are required. If either is missing, no special-offer data is
                // attached.
                if (displayArchetype != null && deckArchetypeList != null)
                {
                    archetype.Add<SpecialOfferDeckData>(new SpecialOfferDeckData(displayArchetype, deckArchetypeList));
                }
            }
        }
        return archetype;
    }
}
