/*
 * Completes a partly built deck from the player's collection by picking one card at a time until
 * the deck reaches the minimum size. The constructor flattens the deck and collection stacks into
 * one list entry per card copy, with each card capped at its instance limit. It then trims that
 * list to cards fitting the deck's colors and shuffles it. GetCards draws from copies of those
 * lists, choosing each card through a fixed chain of category pickers. The static
 * GetPossibleDeckColors runs the same filtering from an empty deck to report which two-color pairs
 * could yield a full deck.
 */
using cardinal.data;
using solnerex.core.data.composition;
using solnerex.core.archetypes;
using hydra.deckeditor;
using hydra.deckbuilder;
using hydra.enums;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the deck and the usable collection as read-only lists fixed at construction, so each
/// GetCards enumeration starts from the same state.
/// </summary>
public class DeckFinisher
{
    /// <summary>
    /// A unit is any card whose type is Creature; unit pickers stop offering cards once the deck
    /// holds this many.
    /// </summary>
    private const int TARGET_TOTAL_UNITS = 36;
    /// <summary>
    /// Per-cost quota in getUnitByCost; it is raised by one for later costs once a cost bucket
    /// cannot be filled.
    /// </summary>
    private const int TARGET_UNITS_PER_COST = 4;
    /// <summary>
    /// Highest cost getUnitByCost checks; costs above it are reached only through the random-unit
    /// or random-card fallbacks.
    /// </summary>
    private const int MAX_COST_FOR_UNITS = 9;
    /// <summary>
    /// Target number of Spell cards.
    /// </summary>
    private const int TARGET_ACTIONS = 4;
    /// <summary>
    /// Target number of EnchantUnit cards.
    /// </summary>
    private const int TARGET_ATTACHMENTS = 4;
    /// <summary>
    /// Target number of Enchantment cards.
    /// </summary>
    private const int TARGET_EDICTS = 4;
    /// <summary>
    /// Combined target for Spell, EnchantUnit and Enchantment cards, counted together in
    /// getNonUnitCard.
    /// </summary>
    private const int TARGET_NON_UNIT = 14;
    /// <summary>
    /// Turns on Debug.LogFormat tracing of every picker decision.
    /// </summary>
    private static bool debugOn = false;

    /// <summary>
    /// One entry per card copy already in the deck, expanded from stack counts by split.
    /// </summary>
    private readonly ReadOnlyCollection<ArchetypeComponent> currentDeck;
    /// <summary>
    /// Shuffled, color-filtered cards that may still be added, or null when no color choice gives
    /// enough cards to reach the minimum deck size.
    /// </summary>
    private readonly ReadOnlyCollection<ArchetypeComponent> possibleCollection;

    private readonly hydra.deckbuilder.DeckConstants constraints;

    /// <summary>
    /// Throws away nothing on failure: when no usable collection exists, possibleCollection stays
    /// null and CanFinishDeck reports false instead of throwing.
    /// </summary>
    public DeckFinisher(hydra.deckeditor.EditDeckFromCollection model)
    {
        constraints = hydra.deckbuilder.DeckConstants.Default;

        ReadOnlyCollection<ArchetypeComponent> fullCollection;
        split(constraints, model.Deck.Stacks, model.Collection.UnfilteredStacks, out fullCollection, out currentDeck);

        // Color filtering and instance caps are applied once here, so GetCards never rechecks
        // colors.
        var possibleCollectionNullable = getPossibleCollection(fullCollection, currentDeck, constraints);
        if(possibleCollectionNullable != null)
        {
            // The pickers take the first matching card, so this shuffle is the only source of
            // variety between finished decks.
            possibleCollectionNullable.Shuffle();

            possibleCollection = possibleCollectionNullable.AsReadOnly();
        }
        else
        {
            possibleCollection = null;
        }
    }

    /// <summary>
    /// For every pair of non-neutral colors, checks whether an empty deck could reach the minimum
    /// count using only cards of those two colors plus colorless and neutral cards.
    /// </summary>
    public static ColorsCanBuildDeck GetPossibleDeckColors(ReadOnlyCollection<ArchetypeStack> unfilteredCollection)
    {
        var retval = new ColorsCanBuildDeck();
        var deckColors = new HashSet<Colors>();
        var constraints = hydra.deckbuilder.DeckConstants.Default;

        ReadOnlyCollection<ArchetypeComponent> collection;

        ReadOnlyCollection<ArchetypeComponent> currentDeckReadOnly;
        // An empty deck list is passed so cardCounts starts empty and only the collection's own
        // instance caps apply.
        split(constraints, new List<ArchetypeStack>().AsReadOnly(), unfilteredCollection, out collection, out currentDeckReadOnly);

        // The inner loop starts at i + 1, so each unordered pair is tested once and no color is
        // paired with itself.
        for (var i = 0; i < ColorComparer.SortedColors.Count; ++i)
        {
            for (var j = i + 1; j < ColorComparer.SortedColors.Count; ++j)
            {
                var colorA = ColorComparer.SortedColors[i];
                var colorB = ColorComparer.SortedColors[j];

                if (colorA == Colors.Neutral || colorB == Colors.Neutral)
                {
                    continue;
                }

                deckColors.Add(colorA);
                deckColors.Add(colorB);

                // With two colors in the override set, getPossibleCollection takes its multi-color
                // branch and returns null if the filtered cards plus the empty deck fall short of
                // MinDeckCount.
                var possibleCollection = getPossibleCollection(collection, currentDeckReadOnly, constraints, deckColors);
                if (possibleCollection != null && possibleCollection.Count > 0)
                {
                    retval.AddValidPair(colorA, colorB);
                }

                // The set is reused across pairs, so it must be emptied before the next pair is
                // added.
                deckColors.Clear();
            }
        }

        return retval;
    }

    /// <summary>
    /// True when the constructor found a color choice with enough cards; GetCards throws when this
    /// is false.
    /// </summary>
    public bool CanFinishDeck
    {
        get { return possibleCollection != null; }
    }

    /// <summary>
    /// Lazy iterator: the InvalidOperationException is raised only when enumeration begins, and
    /// each full enumeration rebuilds the deck from scratch using the stored lists.
    /// </summary>
    public IEnumerable<ArchetypeComponent> GetCards()
    {
        if (this.possibleCollection == null)
        {
            throw new System.InvalidOperationException("Can't finish deck!");
        }

        //Create a copy of our collection and deck so we can draw cards from them
        var possibleCollection = new List<ArchetypeComponent>(this.possibleCollection);

        // Picked cards are added to this local deck so later pickers see the updated category and
        // cost counts.
        var currentDeck = new List<ArchetypeComponent>(this.currentDeck);

        //Loop through the deck until it is finished, or we run out of cards in our collection
        while (!deckIsComplete(currentDeck, possibleCollection, constraints) && possibleCollection.Count > 0)
        {
            //Choose the next card to be added to the deck
            var newCard = getNextCard(possibleCollection, currentDeck, constraints);

            //Add the card to our current deck (to be used by getNextCard()) and remove it from our collection (so we don't select it again)
            currentDeck.Add(newCard);
            // List.Remove takes out only the first equal entry, so other copies of the same card
            // stay available.
            possibleCollection.Remove(newCard);

            //Return the card to the calling function
            yield return newCard;
        }

    }

    /// <summary>
    /// Expands stacks into one entry per copy. Collection copies are capped per progenitor,
    /// counting copies already in the deck toward the cap.
    /// </summary>
    private static void split(
        DeckConstants constraints,
        ReadOnlyCollection<ArchetypeStack> deckStacks,
        ReadOnlyCollection<ArchetypeStack> unfilteredCollectionStacks,
        out ReadOnlyCollection<ArchetypeComponent> collection,
        out ReadOnlyCollection<ArchetypeComponent> deck)
    {
        var collectionList = new List<ArchetypeComponent>();
        var deckList = new List<ArchetypeComponent>();

        // Counts deck copies by progenitor, so premium and plain versions of one card share a
        // single count.
        var cardCounts = deckStacks.GroupBy(
            arch => ArchetypeUtil.FindArchetypeProgenitor(arch.Archetype).ArchetypeID
        ).ToDictionary(
            group => group.Key,
            group => group.Sum(stack => stack.Count)
        );

        // Premium stacks are added before plain ones, so the shared cap fills with premium copies
        // first. Example with a cap of 3, one copy of P in the deck, 2 premium P and 3 plain P:
        // both premium copies are added (count 3), and no plain copies are added.
        var premiumCards = unfilteredCollectionStacks.Where(x => isValidCard(x.Archetype) && x.Archetype.GetOne<PremiumCardData>().IsPremium);
        foreach(var premiumCard in premiumCards)
        {
            addToCollection(collectionList, constraints, cardCounts, premiumCard);
        }

        var nonPremiumCards = unfilteredCollectionStacks.Where(x => isValidCard(x.Archetype) && !x.Archetype.GetOne<PremiumCardData>().IsPremium);
        foreach (var nonPremiumCard in nonPremiumCards)
        {
            addToCollection(collectionList, constraints, cardCounts, nonPremiumCard);
        }

        // Deck stacks are expanded without the validity check applied to collection stacks.
        foreach (var deckStack in deckStacks)
        {
            if(deckStack.Count > 0)
            {
                for(int i = 0; i < deckStack.Count; i++)
                {
                    deckList.Add(deckStack.Archetype);
                }
            }
        }

        collection = collectionList.AsReadOnly();
        deck = deckList.AsReadOnly();
    }

    /// <summary>
    /// Appends copies of the stack until either the stack count or the instance limit is reached,
    /// then stores the new total so later stacks of the same progenitor see it.
    /// </summary>
    private static void addToCollection(List<ArchetypeComponent> collection, DeckConstants constraints, Dictionary<ArchetypeID, int> progenitorToCount, ArchetypeStack premiumCardStack)
    {
        var progenitor = ArchetypeUtil.FindArchetypeProgenitor(premiumCardStack.Archetype);

        int currentTotal;
        // TryGetValue leaves currentTotal at 0 when the progenitor has no entry yet.
        progenitorToCount.TryGetValue(progenitor.ArchetypeID, out currentTotal);

        // Unique cards use MaxCardInstancesUnique; all others use MaxCardInstancesDefault.
        var constraint = premiumCardStack.Archetype.GetOne<HydraCardTypeData>().Supertypes.Contains(Supertypes.Unique) ? constraints.MaxCardInstancesUnique : constraints.MaxCardInstancesDefault;

        // Add as many as are needed:
        for (var i = 0; i < premiumCardStack.Count && currentTotal < constraint; currentTotal++, i++)
        {
            collection.Add(premiumCardStack.Archetype);
        }

        //Update the count
        progenitorToCount[progenitor.ArchetypeID] = currentTotal;
    }

    /// <summary>
    /// Keeps only entries that are cards and are not tagged hidden.
    /// </summary>
    private static bool isValidCard(ArchetypeComponent arch)
    {
        return ArchetypeUtil.IsCard(arch) && !arch.GetOne<ArchetypeTags>().IsHidden;
    }

    /// <summary>
    /// Checks size alone: the deck plus the filtered collection must reach MinDeckCount, with no
    /// check on the mix of card types.
    /// </summary>
    private static bool canCompleteWithFilteredCollection(List<ArchetypeComponent> collection, ReadOnlyCollection<ArchetypeComponent> currentDeck, DeckConstants constraints)
    {
        var totalCardCount = currentDeck.Count + collection.Count;
        return totalCardCount >= constraints.MinDeckCount;
    }

    private static List<ArchetypeComponent> filterCollectionByColors(List<ArchetypeComponent> collection, HashSet<Colors> colors)
    {
        return collection.Where(card => filterCardByColors(card, colors)).ToList();
    }

    /// <summary>
    /// A card passes if it has no colors, or if each of its colors is neutral or in the set. With
    /// the set {Red, Blue}, a Red-and-Neutral card passes, but a Red-and-Green card fails.
    /// </summary>
    private static bool filterCardByColors(ArchetypeComponent card, HashSet<hydra.enums.Colors> colors)
    {
        var cardColors = card.GetOne<ColorsData>();
        return cardColors.Count == 0 || !cardColors.Any(color => !colors.Contains(color) && color != Colors.Neutral);
    }

    /// <summary>
    /// Returns the cards still allowed after instance limits and color filtering, or null if no
    /// color choice gives enough cards.
    /// </summary>
    private static List<ArchetypeComponent> getPossibleCollection(
        ReadOnlyCollection<ArchetypeComponent> collection,
        ReadOnlyCollection<ArchetypeComponent> currentDeck,
        DeckConstants constraints,
        HashSet<Colors> deckColorsOverride = null
    )
    {
        // Groups by exact ArchetypeID and keeps the limit minus that ID's deck copies. A negative
        // or zero result makes Take return nothing.
        var currentCollection = collection
            .GroupBy(arch => arch.ArchetypeID)
            .SelectMany(archGroup => archGroup.Take(
                (
                    archGroup.First()
                        .GetOne<HydraCardTypeData>()
                        .Supertypes.Contains(Supertypes.Unique)
                    ? constraints.MaxCardInstancesUnique
                    : constraints.MaxCardInstancesDefault)
                - currentDeck.Where(arch => arch.ArchetypeID == archGroup.Key).Count()
            ))
            .ToList()
        ;

        // Without an override, the colors come from the deck's current non-neutral colors. An
        // empty deck gives an empty set, which lets only colorless or neutral-only cards through.
        var currentColors = deckColorsOverride ?? getDeckColors(currentDeck);

        List<ArchetypeComponent> retval;

        // A single-color deck may be widened to a second color when its one color lacks enough
        // cards.
        if (currentColors.Count == 1)
        {
            var collectionFilteredBySingleColor = filterCollectionByColors(currentCollection, currentColors);
            if (canCompleteWithFilteredCollection(collectionFilteredBySingleColor, currentDeck, constraints))
            {
                retval = collectionFilteredBySingleColor;
            }
            else
            {
                // Candidate second colors are every Colors value except Neutral and the deck's
                // color, in shuffled order so the widening color varies.
                var otherColors = new List<Colors>(EnumUtil.Values<Colors>());
                otherColors.Remove(Colors.Neutral);
                otherColors.Remove(currentColors.First());
                otherColors.Shuffle();

                // Select is lazy, so FirstOrDefault stops at the first color whose filtered
                // collection is large enough. If none qualifies, the result is null.
                retval = otherColors
                    .Select(color => filterCollectionByColors(currentCollection, new HashSet<Colors>(currentColors.Concat(new[] { color }), ColorComparer.Default)))
                    .Where(filteredCollection => canCompleteWithFilteredCollection(filteredCollection, currentDeck, constraints))
                    .FirstOrDefault();
            }
        }
        else
        {
            // Zero colors or two or more colors are never widened: the deck's colors are used as
            // they are, or the result is null.
            retval = filterCollectionByColors(currentCollection, currentColors);
            if (!canCompleteWithFilteredCollection(retval, currentDeck, constraints))
            {
                retval = null;
            }
        }

        return retval;
    }

    /// <summary>
    /// Collects every non-neutral color appearing on any card in the deck, using
    /// ColorComparer.Default for equality.
    /// </summary>
    private static HashSet<Colors> getDeckColors(ReadOnlyCollection<ArchetypeComponent> deck)
    {
        var retval = new HashSet<Colors>(ColorComparer.Default);

        foreach (var card in deck)
        {
            var colorData = card.GetOne<ColorsData>();

            foreach (var color in colorData)
            {
                if (color != Colors.Neutral)
                {
                    retval.Add(color);
                }
            }
        }

        return retval;
    }

    /// <summary>
    /// Complete once the deck reaches MinDeckCount.
    /// </summary>
    private static bool deckIsComplete(List<ArchetypeComponent> deck, List<ArchetypeComponent> possibleCollection, DeckConstants constraints)
    {
        return deck.Count >= constraints.MinDeckCount;
    }
    // Do a pass for each category:
    private static ArchetypeComponent getNextCard(List<ArchetypeComponent> collection, List<ArchetypeComponent> currentDeck, DeckConstants constraints)
    {
        // Each picker is tried only while the earlier ones return null, so the order below sets
        // priority: cost-balanced units first, then any unit, then spells, attachments, edicts and
        // other non-units, and finally the first remaining card.
        ArchetypeComponent retval = null;

        // by Unit Cost
        retval = retval ?? getUnitByCost(collection, currentDeck);

        //Prefer units to " 4 Spell, 4 Attachment, 4 Support"
        // Unit
        retval = retval ?? getRandomUnit(collection, currentDeck);

        // Spell
        retval = retval ?? getSpellCard(collection, currentDeck);

        // Attachment
        retval = retval ?? getAttachmentCard(collection, currentDeck);

        // Edict
        retval = retval ?? getEdictCard(collection, currentDeck);

        // Non-Unit
        retval = retval ?? getNonUnitCard(collection, currentDeck);

        // No Preferences, so take random:
        retval = retval ?? getRandomCard(collection, currentDeck, constraints);

        // Ensure retval is Premium:
        if (retval != null)
        {
            // A premium copy is swapped in when the collection holds one, and that copy is the one
            // GetCards then removes.
            retval = convertToPremium(collection, retval);
        }

        return retval;
    }

    /// <summary>
    /// For a non-premium pick, returns the first collection entry whose progenitor is that same
    /// object, compared by reference, or the pick itself if no entry matches.
    /// </summary>
    private static ArchetypeComponent convertToPremium(List<ArchetypeComponent> collection, ArchetypeComponent retval)
    {
        if (!retval.GetOne<PremiumCardData>().IsPremium)
        {
            foreach (var candidate in collection)
            {
                var progenitor = ArchetypeUtil.FindArchetypeProgenitor(candidate);
                if (ReferenceEquals(progenitor, retval))
                {
                    retval = candidate;
                    break;
                }
            }
        }

        return retval;
    }

    /// <summary>
    /// Called only when every category picker has returned null; GetCards guarantees the collection
    /// is not empty here.
    /// </summary>
    private static ArchetypeComponent getRandomCard(List<ArchetypeComponent> collection, List<ArchetypeComponent> currentDeck, DeckConstants constraints)
    {
        if (debugOn)
        {
            Debug.LogFormat("{0}/{1} Total Deck, taking random card", currentDeck.Count, constraints.MinDeckCount);
        }

        // The collection was shuffled in the constructor, so taking its first entry serves as a
        // random pick.
        var retval = collection.First();

        return retval;
    }

    /// <summary>
    /// Counts Spell, EnchantUnit and Enchantment cards together against TARGET_NON_UNIT, and
    /// returns the first such card in the collection while the count is below it.
    /// </summary>
    private static ArchetypeComponent getNonUnitCard(List<ArchetypeComponent> collection, List<ArchetypeComponent> currentDeck)
    {
        ArchetypeComponent retval = null;

        var actionsCountInDeck = currentDeck.Where(arch => CardUtil.CardType(arch) == CardTypes.Enchantment || CardUtil.CardType(arch) == CardTypes.EnchantUnit || CardUtil.CardType(arch) == CardTypes.Spell).Count();
        if (actionsCountInDeck < TARGET_NON_UNIT)
        {
            retval = collection.Where(arch => CardUtil.CardType(arch) == CardTypes.Enchantment || CardUtil.CardType(arch) == CardTypes.EnchantUnit || CardUtil.CardType(arch) == CardTypes.Spell).FirstOrDefault();
            if (debugOn)
            {
                if (retval != null)
                {
                    Debug.LogFormat("{0}/{1} Non-Units, taking random Non-Units", actionsCountInDeck, TARGET_NON_UNIT);
                }
                else
                {
                    Debug.LogFormat("{0}/{1} Non-Units, but no Non-Units in collection", actionsCountInDeck, TARGET_NON_UNIT);
                }
            }
        }

        return retval;
    }

    /// <summary>
    /// Offers the first Enchantment card while the deck holds fewer than TARGET_EDICTS of them.
    /// </summary>
    private static ArchetypeComponent getEdictCard(List<ArchetypeComponent> collection, List<ArchetypeComponent> currentDeck)
    {
        ArchetypeComponent retval = null;

        var edictsCountInDeck = currentDeck.Where(arch => CardUtil.CardType(arch) == CardTypes.Enchantment).Count();
        if (edictsCountInDeck < TARGET_EDICTS)
        {
            retval = collection.Where(arch => CardUtil.CardType(arch) == CardTypes.Enchantment).FirstOrDefault();
            if (debugOn)
            {
                if (retval != null)
                {
                    Debug.LogFormat("{0}/{1} Supports, taking Support", edictsCountInDeck, TARGET_EDICTS);
                }
                else
                {
                    Debug.LogFormat("{0}/{1} Supports, but no Supports in collection", edictsCountInDeck, TARGET_EDICTS);
                }
            }
        }

        return retval;
    }

    /// <summary>
    /// Offers the first EnchantUnit card while the deck holds fewer than TARGET_ATTACHMENTS of
    /// them.
    /// </summary>
    private static ArchetypeComponent getAttachmentCard(List<ArchetypeComponent> collection, List<ArchetypeComponent> currentDeck)
    {
        ArchetypeComponent retval = null;

        var attachmentCountInDeck = currentDeck.Where(arch => CardUtil.CardType(arch) == CardTypes.EnchantUnit).Count();
        if (attachmentCountInDeck < TARGET_ATTACHMENTS)
        {
            retval = collection.Where(arch => CardUtil.CardType(arch) == CardTypes.EnchantUnit).FirstOrDefault();
            if (debugOn)
            {
                if (retval != null)
                {
                    Debug.LogFormat("{0}/{1} Items, taking Item", attachmentCountInDeck, TARGET_ATTACHMENTS);
                }
                else
                {
                    Debug.LogFormat("{0}/{1} Items, but no Items in collection", attachmentCountInDeck, TARGET_ATTACHMENTS);
                }
            }
        }

        return retval;
    }

    /// <summary>
    /// Offers the first Spell card while the deck holds fewer than TARGET_ACTIONS of them.
    /// </summary>
    private static ArchetypeComponent getSpellCard(List<ArchetypeComponent> collection, List<ArchetypeComponent> currentDeck)
    {
        ArchetypeComponent retval = null;

        var spellCountInDeck = currentDeck.Where(arch => CardUtil.CardType(arch) == CardTypes.Spell).Count();
        if (spellCountInDeck < TARGET_ACTIONS)
        {
            retval = collection.Where(arch => CardUtil.CardType(arch) == CardTypes.Spell).FirstOrDefault();
            if (debugOn)
            {
                if (retval != null)
                {
                    Debug.LogFormat("{0}/{1} Spells, taking Spell", spellCountInDeck, TARGET_ACTIONS);
                }
                else
                {
                    Debug.LogFormat("{0}/{1} Spells, but no Spells in collection", spellCountInDeck, TARGET_ACTIONS);
                }
            }
        }

        return retval;
    }

    /// <summary>
    /// Walks costs 1 to MAX_COST_FOR_UNITS and returns a unit for the first cost below its quota
    /// that the collection can fill.
    /// </summary>
    private static ArchetypeComponent getUnitByCost(List<ArchetypeComponent> collection, List<ArchetypeComponent> currentDeck)
    {
        ArchetypeComponent retval = null;

        var totalUnits = currentDeck.Where(card => CardUtil.CardType(card) == CardTypes.Creature).Count();
        if (totalUnits < TARGET_TOTAL_UNITS)
        {
            // Becomes 1 after the first unfillable cost and stays 1, so every later cost gets a
            // quota of 5. Example: costs 1 and 2 each hold 4 cards, cost 3 holds 2 cards and has
            // no units left, so cost 4 is then filled up to 5.
            var extraPerCost = 0;
            for (var cost = 1; cost <= MAX_COST_FOR_UNITS; ++cost)
            {
                // This counts every deck card with this cost, not only units, so non-unit cards
                // also use up the quota.
                var costCombosInDeck = currentDeck.Where(card => CardUtil.Cost(card) == (cost)).Count();
                if (costCombosInDeck < (TARGET_UNITS_PER_COST + extraPerCost))
                {
                    retval = collection.FirstOrDefault(arch => CardUtil.Cost(arch) == cost && CardUtil.CardType(arch) == CardTypes.Creature);
                    if (debugOn)
                    {
                        if (retval != null)
                        {
                            Debug.LogFormat("{0}/{1} Units @ Cost {2}, taking cost {2} Unit", costCombosInDeck, TARGET_UNITS_PER_COST, cost);
                        }
                        else
                        {
                            Debug.LogFormat("{0}/{1} Units @ Cost {2}, but no cost {2} Units in collection", costCombosInDeck, TARGET_UNITS_PER_COST, cost);
                        }
                    }

                    if (retval == null)
                    {
                        extraPerCost = 1;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        return retval;
    }

    /// <summary>
    /// Fallback once the cost pass finds nothing: returns the first unit of any cost while the deck
    /// holds fewer than TARGET_TOTAL_UNITS units.
    /// </summary>
    private static ArchetypeComponent getRandomUnit(List<ArchetypeComponent> collection, List<ArchetypeComponent> currentDeck)
    {
        ArchetypeComponent retval = null;

        var totalUnits = currentDeck.Where(card => CardUtil.CardType(card) == CardTypes.Creature).Count();
        if (totalUnits < TARGET_TOTAL_UNITS)
        {
            retval = collection.FirstOrDefault(arch => CardUtil.CardType(arch) == CardTypes.Creature);
            if (debugOn)
            {
                if (retval != null)
                {
                    Debug.LogFormat("{0}/{1} Units, taking random Unit", totalUnits, TARGET_TOTAL_UNITS);
                }
                else
                {
                    Debug.LogFormat("{0}/{1} Units, but no Units in collection", totalUnits, TARGET_TOTAL_UNITS);
                }
            }
        }

        return retval;
    }
}
