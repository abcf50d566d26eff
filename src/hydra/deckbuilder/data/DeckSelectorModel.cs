/*
 * Builds the sorted deck list for a deck selector from a Decks store: the shared new-deck entry
 * first, then every non-campaign deck in name order. The list is rebuilt lazily when the store's
 * version differs from the cached one. Callers get a read-only wrapper over the same list, so a
 * list they already hold changes in place after a rebuild. Version adds the store's version to the
 * model's own, so subscribers notice store changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.deck;

namespace hydra.deckbuilder.data
{
    public class DeckSelectorModel : VersionedModel
    {

        private readonly Decks decks;
        private readonly List<DeckComponent> list;
        /// <summary>
        /// Wrapper created once over list; every reader of List gets this same object.
        /// </summary>
        private readonly ReadOnlyCollection<DeckComponent> _List;

        /// <summary>
        /// Store version at the last rebuild; a mismatch on the next read of List triggers a
        /// rebuild.
        /// </summary>
        private ulong cachedDecks;


        public DeckSelectorModel(Decks decks)
        {
            this.decks = decks;
            list = new List<DeckComponent>();
            _List = list.AsReadOnly();
        }

        public ReadOnlyCollection<DeckComponent> List
        {
            get
            {
                updateList();
                return _List;
            }
        }

        private void updateList()
        {
            if (cachedDecks != decks.Version)
            {
                cachedDecks = decks.Version;
                // Rebuilt from scratch each time, so decks removed from the store disappear from
                // the list.
                list.Clear();
                // Add 'new deck'
                list.Add(HydraDecks.NewDeck);
                // Add decks
                foreach (DeckComponent deck in decks.All.Values)
                {
                    if (filterNonCampaignDecks(deck))
                    {
                        list.Add(deck);
                    }
                }

                // Special sorting
                list.Sort(sortDecks);
            }
        }

        /// <summary>
        /// Comparer for the list: the new-deck entry sorts before everything else, and the
        /// remaining decks compare by name with string.CompareTo, which follows the current
        /// culture. For example, new deck, "Beta" and "Alpha" sort to new deck, Alpha, Beta.
        /// </summary>
        private static int sortDecks(DeckComponent a, DeckComponent b)
        {
            // If the two objects reference the same thing, always return equal.
            if (ReferenceEquals(a, b))
            {
                return 0;
            }
            // Guarantee 'new deck' is at the top of the stack.
            if (ReferenceEquals(a, HydraDecks.NewDeck))
            {
                return -1;
            }
            if (ReferenceEquals(b, HydraDecks.NewDeck))
            {
                return 1;
            }
            // Default alphabetical sorting for all other cases.
            return a.GetOne<DeckNameData>().Name.CompareTo(b.GetOne<DeckNameData>().Name);
        }

        private static bool filterNonCampaignDecks(DeckComponent deck)
        {
            // Keeps only decks whose campaign flag is false.
            return !deck.GetOne<CampaignDeckData>().IsCampaign;
        }

        public override ulong Version
        {
            // For example, a model version of 2 and a store version of 5 report 7, and any store
            // change raises the total.
            get { return base.Version + decks.Version; }
        }
    }
}
