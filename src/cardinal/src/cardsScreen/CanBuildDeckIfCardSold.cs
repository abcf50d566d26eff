/*
 * Decides whether an owned card stack may be sold without leaving the collection unable to fill a
 * deck. Only when the collection's version changes, it recomputes how many legal copies are owned
 * for each of ten two-color pairs, with every card family capped at its copy limit. If even the
 * best pair reaches 50 or fewer, that pair's colors plus Neutral become banned. IsCardSellable
 * then allows a sale when the stack pushes its family past its limit, when nothing is banned, or
 * when the card has a color outside the banned set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.collection;
using solnerex.core.archetypes;
using System.Linq;
using System;
using hydra.enums;
using hydra.deckeditor;
using solnerex.core.data.composition;
using cardinal.data;


namespace cardinal.src.cardsScreen
{
    public static class CanBuildDeckIfCardSold
    {
        /// <summary>
        /// Holds two colors as a set so filterCardByColors can test membership without caring about
        /// order.
        /// </summary>
        public struct ColorPair
        {
            public HashSet<Colors> colors;
            public ColorPair(Colors color1, Colors color2)
            {
                this.colors = new HashSet<Colors>();
                this.colors.Add(color1);
                this.colors.Add(color2);
            }
        }

        /// <summary>
        /// If the best color pair reaches only this many legal cards or fewer, its colors are
        /// protected from selling; exactly 50 still counts as too few.
        /// </summary>
        private const int MIN_DECK_COUNT = 50;
        /// <summary>
        /// Copy limit per card family, counted across all variants that share a progenitor; Unique
        /// cards use the lower limit below.
        /// </summary>
        private const int MAX_STACK_SIZE = 3;
        private const int MAX_UNIQUE_STACK_SIZE = 1;

        /// <summary>
        /// Collection version the color counts were last built for; it starts at 0 and is compared
        /// in checkForUpdates.
        /// </summary>
        private static ulong cachedCollectionVersion = 0;

        private static Collection collection = null;
        private static Archetypes archetypes = null;

        /// <summary>
        /// Legal card count for each of the ten pairings of the five listed colors, rebuilt by
        /// updateCollectionCounts.
        /// </summary>
        private static Dictionary<ColorPair, int> colorCounts = new Dictionary<ColorPair, int>()
        {
            {new ColorPair(Colors.Agility, Colors.Endurance), 0},
            {new ColorPair(Colors.Agility, Colors.Intelligence), 0},
            {new ColorPair(Colors.Agility, Colors.Strength), 0},
            {new ColorPair(Colors.Agility, Colors.Willpower), 0},
            {new ColorPair(Colors.Endurance, Colors.Intelligence), 0},
            {new ColorPair(Colors.Endurance, Colors.Strength), 0},
            {new ColorPair(Colors.Endurance, Colors.Willpower), 0},
            {new ColorPair(Colors.Intelligence, Colors.Strength), 0},
            {new ColorPair(Colors.Intelligence, Colors.Willpower), 0},
            {new ColorPair(Colors.Strength, Colors.Willpower), 0}
        };

        /// <summary>
        /// Colors whose cards are kept from being sold; it is empty unless the best pair fell to 50
        /// or fewer, in which case it holds that pair and Neutral.
        /// </summary>
        private static HashSet<Colors> bannedColors = new HashSet<Colors>();

        private static Collection cachedCollection
        {
            get
            {
                // The collection is found once and then reused, and its version is recorded on
                // that first lookup.
                if (collection == null)
                {
                    collection = Collection.Find();
                    cachedCollectionVersion = collection.Version;
                }
                return collection;
            }
        }

        private static Archetypes cachedArchetypes
        {
            get
            {
                if (archetypes == null)
                {
                    archetypes = Archetypes.Find();
                }
                return archetypes;
            }
        }

        public static IEnumerable<Colors> BannedColors
        {
            get
            {
                // Refreshes the counts first if the collection changed, so callers see bans for
                // the current collection.
                checkForUpdates();
                return bannedColors.AsEnumerable();
            }
        }

        private static void resetCounts()
        {
            // Keys are copied to an array because assigning through the indexer while enumerating
            // Keys would invalidate the enumerator.
            var keys = colorCounts.Keys.ToArray();
            for (int i = 0; i < keys.Length; i++)
            {
                colorCounts[keys[i]] = 0;
            }
            bannedColors.Clear();
        }

        private static void checkForUpdates()
        {
            // The left operand is read before the getter runs, so on the first call the initial 0
            // is compared with the freshly found version and the counts are built unless that
            // version is 0.
            if (cachedCollectionVersion != cachedCollection.Version)
            {
                updateCollectionCounts();
                cachedCollectionVersion = cachedCollection.Version;
            }
        }

        /// <summary>
        /// With Agility and Strength banned, an Agility card that is within its limit is kept, but
        /// an Agility and Intelligence card may be sold because one of its colors is not banned.
        /// </summary>
        public static bool IsCardSellable(ArchetypeStack stackOwned)
        {
            checkForUpdates();
            var sellable = isAboveMaxCount(stackOwned);
            if (sellable == false && bannedColors.Count > 0)
            {
                sellable = isCardSellableByColor(stackOwned.Archetype);
            }
            else
            {
                // Reached both when the stack is over its limit and when nothing is banned.
                sellable = true;
            }

            return sellable;
        }

        /// <summary>
        /// Totals every owned card that shares this card's progenitor, then replaces this
        /// archetype's owned total with stackOwned.Count; for example, 2 of the base plus 2 of a
        /// variant, with the stack reporting 2, gives 4, which is over 3.
        /// </summary>
        private static bool isAboveMaxCount(ArchetypeStack stackOwned)
        {
            // determine how many of this family (or progenitor) we currently own
            var progenitor = ArchetypeUtil.FindArchetypeProgenitor(stackOwned.Archetype);
            var collectionMatches = cachedCollection.CardCounts
                .Where(x => compareProgenitors(x.Key, progenitor));
            var totalCount = collectionMatches.Sum(x => x.Value.Total);
            CardCount cardCount;
            cachedCollection.CardCounts.TryGetValue(stackOwned.Archetype.ArchetypeID, out cardCount);
            totalCount += stackOwned.Count - cardCount.Total;

            var cardType = stackOwned.Archetype.TryGetOne<HydraCardTypeData>();
            var maxCount = MAX_STACK_SIZE;
            // Unique cards are limited to one per family, so any second copy is excess.
            if (cardType != null && cardType.Supertypes.Contains(hydra.enums.Supertypes.Unique))
            {
                maxCount = MAX_UNIQUE_STACK_SIZE;
            }

            return totalCount > maxCount;
        }

        /// <summary>
        /// IDs with no known archetype never match.
        /// </summary>
        private static bool compareProgenitors(ArchetypeID id, ArchetypeComponent progenitor)
        {
            var card = convertIDToComponent(id);
            return card != null && ArchetypeUtil.FindArchetypeProgenitor(card).Equals(progenitor);
        }

        /// <summary>
        /// Only cards with at least one color outside the banned set can be sold; colorless cards
        /// are kept, and so are Neutral-only cards, because Neutral is banned alongside the pair.
        /// </summary>
        private static bool isCardSellableByColor(ArchetypeComponent card)
        {
            var sellable = false;

            var colors = card.TryGetOne<ColorsData>();
            if (colors != null && colors.Count > 0)
            {
                sellable = !colors.All(x => bannedColors.Contains(x));
            }
            return sellable;
        }

        /// <summary>
        /// Picks the pair with the most legal cards; the strict greater-than keeps the first pair
        /// on ties, and the first key stays chosen if every count is 0.
        /// </summary>
        private static void updateCollectionCounts()
        {
            resetCounts();
            var maximum = 0;
            var maximumKey = colorCounts.Keys.First();

            // count color combos of cards owned
            var keys = colorCounts.Keys.ToArray();
            for (int i = 0; i < keys.Length; i++)
            {
                colorCounts[keys[i]] = legalCardCountsByColor(keys[i].colors);
                if (colorCounts[keys[i]] > maximum)
                {
                    maximum = colorCounts[keys[i]];
                    maximumKey = keys[i];
                }
            }

            // If the best pair has 50 cards, its two colors and Neutral are banned; at 51 nothing
            // is banned, since resetCounts already cleared the set.
            if (maximum <= MIN_DECK_COUNT)
            {
                bannedColors = new HashSet<Colors>(maximumKey.colors);
                bannedColors.Add(Colors.Neutral);
            }
        }

        /// <summary>
        /// Counts owned cards that fit a deck of these colors: known archetypes that are cards,
        /// have type data and have colors within the pair; copies are summed per progenitor and
        /// capped before the total, so 5 copies of one non-unique family add only 3.
        /// </summary>
        private static int legalCardCountsByColor(HashSet<Colors> colors)
        {
            var collectionList = cachedCollection.CardCounts;

            // convert archetypeIDs to ArchetypeComponent and filter by base card and color
            var cards = collectionList
                .Select(x => convertIDToComponent(x.Key))
                .Where(x =>
                    x != null &&
                    ArchetypeUtil.IsCard(x) &&
                    x.TryGetOne<HydraCardTypeData>() != null &&
                    filterCardByColors(x, colors));

            var cardCounts = getProgenitorCounts(cards);

            // filter out all cards over 3 ownership
            clampLegalCounts(cardCounts);

            return cardCounts.Values.Sum();
        }

        private static void clampLegalCounts(Dictionary<ArchetypeComponent, int> cards)
        {
            // Keys are copied first so that values can be reassigned during the loop; the keys are
            // progenitors, so the Unique check reads the progenitor's type data.
            foreach (var card in cards.Keys.ToArray())
            {
                var maxCount = MAX_STACK_SIZE;
                var cardType = card.TryGetOne<HydraCardTypeData>();
                if (cardType.Supertypes.Contains(Supertypes.Unique))
                {
                    maxCount = MAX_UNIQUE_STACK_SIZE;
                }
                cards[card] = Mathf.Clamp(cards[card], 0, maxCount);
            }
        }

        private static ArchetypeComponent convertIDToComponent(ArchetypeID x)
        {
            // Stays null for IDs that the archetype table does not contain.
            ArchetypeComponent component = null;
            cachedArchetypes.All.TryGetValue(x, out component);
            return component;
        }

        /// <summary>
        /// Merges variant counts under their progenitor key; for example, 2 of a base and 1 of its
        /// variant give that progenitor 3.
        /// </summary>
        private static Dictionary<ArchetypeComponent, int> getProgenitorCounts(IEnumerable<ArchetypeComponent> cards)
        {
            var counts = new Dictionary<ArchetypeComponent, int>();

            foreach (var card in cards)
            {
                var progenitor = ArchetypeUtil.FindArchetypeProgenitor(card);
                var count = 0;
                count = cachedCollection.GetTotalCount(card.ArchetypeID);

                if (!counts.ContainsKey(progenitor))
                {
                    counts.Add(progenitor, 0);
                }
                counts[progenitor] += count;
            }

            return counts;
        }

        /// <summary>
        /// Colorless cards fit every pair, and otherwise each color must be in the pair or be
        /// Neutral; with the pair Agility and Strength, an Agility and Neutral card fits but an
        /// Agility and Intelligence card does not.
        /// </summary>
        private static bool filterCardByColors(ArchetypeComponent card, HashSet<Colors> colors)
        {
            var result = false;
            var colorData = card.GetOne<ColorsData>();
            if (colorData.Count == 0)
            {
                result = true;
            }
            else
            {
                result = !colorData.Any(color => !colors.Contains(color) && color != Colors.Neutral);
            }
            return result;
        }
    }
}
