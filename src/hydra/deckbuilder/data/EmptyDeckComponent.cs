/*
 * Creates a new DeckComponent whose only pile is an empty one keyed "GeneralPile", with its other
 * constructor arguments null. Each call builds new pile, list and deck instances, so changing one
 * result does not touch another.
 */
using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.deck;

namespace hydra.deckbuilder.data
{
    public static class EmptyDeckComponent
    {
        public static DeckComponent Get()
        {
            var pile = new Dictionary<string, Pile>
            {
                {
                    "GeneralPile",
                    new Pile("GeneralPile", new List<ArchetypeID>())
                }
            };

            return new DeckComponent(null, null, pile, null, null);
        }
    }
}
