/*
 * Supplies equality comparers for game enum types. Each one is a sealed singleton reached through
 * Default, and a private constructor prevents other instances. Equality is plain value comparison
 * and the hash is the enum's integer value, so equal values hash alike, as dictionaries and sets
 * need. ColorComparer adds an ordering and a filter, and both are driven by one fixed list of
 * colors built in its static constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using solnerex.core;
using solnerex.core.match.selection.messages;
using solnerex.core.match;
using hydra.enums;

namespace cardinal.data
{
    public sealed class CardTypeComparer : EqualityComparer<CardTypes>
    {
        /// <summary>
        /// Shared instance to pass to a dictionary or set constructor; the private constructor
        /// below prevents creating new comparers.
        /// </summary>
        public static readonly CardTypeComparer Default = new CardTypeComparer();
        private CardTypeComparer() { }
        public override bool Equals(CardTypes x, CardTypes y)
        {
            return x == y;
        }
        public override int GetHashCode(CardTypes obj)
        {
            // Casting to int gives the numeric value, so two equal enum values always produce the
            // same hash.
            return (int)obj;
        }
    }
    public sealed class SubtypeComparer : EqualityComparer<Subtypes>
    {
        public static readonly SubtypeComparer Default = new SubtypeComparer();
        private SubtypeComparer() { }
        public override bool Equals(Subtypes x, Subtypes y)
        {
            return x == y;
        }
        public override int GetHashCode(Subtypes obj)
        {
            return (int)obj;
        }
    }
    public sealed class SupertypeComparer : EqualityComparer<Supertypes>
    {
        public static readonly SupertypeComparer Default = new SupertypeComparer();
        private SupertypeComparer() { }
        public override bool Equals(Supertypes x, Supertypes y)
        {
            return x == y;
        }
        public override int GetHashCode(Supertypes obj)
        {
            return (int)obj;
        }
    }
    public sealed class ColorComparer : EqualityComparer<Colors>, IComparer<Colors>
    {
        public static readonly ColorComparer Default = new ColorComparer();

        /// <summary>
        /// Fixed display order for colors, held in a read-only wrapper so callers cannot add or
        /// reorder entries through it.
        /// </summary>
        public static ReadOnlyCollection<Colors> SortedColors;
        /// <summary>
        /// Runs once before the class is first used, and places Neutral last, after the other five
        /// colors.
        /// </summary>
        static ColorComparer()
        {
            List<Colors> sortedList = new List<Colors>();
            sortedList.Add(Colors.Strength);
            sortedList.Add(Colors.Intelligence);
            sortedList.Add(Colors.Willpower);
            sortedList.Add(Colors.Agility);
            sortedList.Add(Colors.Endurance);
            sortedList.Add(Colors.Neutral);

            SortedColors = sortedList.AsReadOnly();
        }

        private ColorComparer() { }
        public override bool Equals(Colors x, Colors y)
        {
            return x == y;
        }
        public override int GetHashCode(Colors obj)
        {
            return (int)obj;
        }

        /// <summary>
        /// Orders colors by their position in SortedColors: Strength (0) against Agility (3) gives
        /// -3, so Strength comes first. A color missing from the list gets index -1 and therefore
        /// sorts before Strength.
        /// </summary>
        public int Compare(Colors x, Colors y)
        {
            return SortedColors.IndexOf(x) - SortedColors.IndexOf(y);
        }

        /// <summary>
        /// Yields the listed colors present in input, in list order and each at most once, so input
        /// Neutral, Strength, Neutral gives Strength, Neutral. Colors not in the list are dropped.
        /// The input is scanned once per listed color, so a lazy sequence is enumerated up to six
        /// times.
        /// </summary>
        public static IEnumerable<Colors> Sorted(IEnumerable<Colors> input)
        {
            foreach (var c in ColorComparer.SortedColors)
            {
                if (input.Contains(c))
                {
                    yield return c;
                }
            }
        }

    }
    public sealed class RaritiesComparer : EqualityComparer<Rarities>
    {
        public static readonly RaritiesComparer Default = new RaritiesComparer();
        private RaritiesComparer() { }
        public override bool Equals(Rarities x, Rarities y)
        {
            return x == y;
        }
        public override int GetHashCode(Rarities obj)
        {
            return (int)obj;
        }
    }
    public sealed class KeywordComparer : EqualityComparer<Keywords>
    {
        public static readonly KeywordComparer Default = new KeywordComparer();
        private KeywordComparer() { }
        public override bool Equals(Keywords x, Keywords y)
        {
            return x == y;
        }
        public override int GetHashCode(Keywords obj)
        {
            return (int)obj;
        }
    }

    public sealed class StatusesComparer : EqualityComparer<Statuses>
    {
        public static readonly StatusesComparer Default = new StatusesComparer();
        private StatusesComparer() { }
        public override bool Equals(Statuses x, Statuses y)
        {
            return x == y;
        }
        public override int GetHashCode(Statuses obj)
        {
            return (int)obj;
        }
    }

    public sealed class SuppressEffectsComparer : EqualityComparer<SuppressEffects>
    {
        public static readonly SuppressEffectsComparer Default = new SuppressEffectsComparer();
        private SuppressEffectsComparer() { }
        public override bool Equals(SuppressEffects x, SuppressEffects y)
        {
            return x == y;
        }
        public override int GetHashCode(SuppressEffects obj)
        {
            return (int)obj;
        }
    }

    public sealed class DeckFormatComparer : EqualityComparer<DeckFormat>
    {
        public static readonly DeckFormatComparer Default = new DeckFormatComparer();
        private DeckFormatComparer() { }
        public override bool Equals(DeckFormat x, DeckFormat y)
        {
            return x == y;
        }
        public override int GetHashCode(DeckFormat obj)
        {
            return (int)obj;
        }
    }
}
