/*
 * Exposes the archetypes usable as deck art for a deck's colors: they must be not hidden, of type
 * DeckArt, owned in the given collection and pass the loose color match, all four at once. Count,
 * Contains and Avatars all read that one filtered list.
 */
using System.Collections.Generic;
using cardinal.src.archetypes;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.data.composition;
using cardinal.data;
using hydra.enums;

namespace cardinal.src.cardsScreen.data
{
    public class ValidDeckArt : VersionedDataComponent
    {
        private readonly FilteredArchetypes validArt;

        public ValidDeckArt( Archetypes archetypes, Collection collection, ColorsData deckColors )
        {
            var andFilter = new FilterAnd(
                FilterOutHidden.Instance,
                new FilterByType( CardTypes.DeckArt ),
                new FilterOwned( collection ),
                new FilterBySloppyColorMatch( deckColors ) );
            validArt = new FilteredArchetypes( archetypes, andFilter );
        }

        public bool Contains( ArchetypeComponent archetype )
        {
            return validArt.Contains( archetype );
        }

        public int Count
        {
            get
            {
                return validArt.Count;
            }
        }

        public override ulong Version
        {
            get
            {
                // Adding the filtered list's version makes subscribers see a change when the set
                // of valid art changes, not only when this component does.
                return base.Version + validArt.Version;
            }
        }

        public IList< ArchetypeComponent > Avatars
        {
            get
            {
                return validArt;
            }
        }
    }
}
