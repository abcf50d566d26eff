/*
 * A named pile of archetype ids that keeps the ids in their given order and also exposes, as a
 * read-only dictionary, how many times each id appears.
 */
using System.Collections.Generic;
using solnerex.core.archetypes;

namespace solnerex.core.deck
{
    public class Pile : ReadOnlyDictionary<ArchetypeID, int>
    {
        public readonly string Name;
        readonly List<ArchetypeID> ids;

        public Pile(string name, IEnumerable<ArchetypeID> ids) : base(new Dictionary<ArchetypeID, int>())
        {
            Name = name;
            this.ids = new List<ArchetypeID>(ids);
            foreach (var id in ids)
            {
                int count;
                // For an id not yet seen, TryGetValue leaves count at 0; for ids [A, B, A] this
                // gives A to 2 and B to 1.
                source.TryGetValue(id, out count);
                source[id] = count + 1;
            }
        }

        public static IDictionary<string, Pile> GetPiles(SerializableDeck deck)
        {
            var piles = new Dictionary<string, Pile>();
            foreach (var pair in deck.Piles)
            {
                piles.Add(pair.Key, new Pile(pair.Key, pair.Value));
            }
            return piles;
        }

        public ArchetypeID[] ToArray() => ids.ToArray();
    }
}
