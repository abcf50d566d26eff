using UnityEngine;
using solnerex.core.collection.data;
using solnerex.core.collection.data.providers;
using hydra.deckeditor;
using cardinal.src.cardsScreen.paging;
using cardinal.src.cardsScreen.data;
using hydra.deckeditor.data;
using solnerex.core.data.composition;
using solnerex.core.data.services;
using solnerex.core.archetypes.dataComponents;
using solnerex.core.collection;
using solnerex.core.factories;
using solnerex.core.collection.data.dataComponents;
using solnerex.core.data.providers.archetypes;
using solnerex.core.data.providers.factories;
using cardinal.src.decks.data;
using hydra.deckeditor.info;
using solnerex.core.data.providers.comparators;
using hydra.deckeditor.providers.comparators;
using solnerex.core.data.wrappers.sortedCollections;
using solnerex.core.search.data;
using cardinal.src.cardsScreen.providers;
using Yarrgonaut;
using Yarrgonaut.data.handlers;
using cardinal.src.quests.data;
using cardinal.src.adventure.state.data;
using solnerex.core.progression;
using cardinal.adventure;

using ArchetypeFamily = solnerex.core.archetypes.ArchetypesDomains.ArchetypeFamily;

namespace cardinal.src.cardsScreen
{
    /// <summary>
    /// This script is designed to work with custom scrolling card list pages. 
    /// </summary>
    public class CollapsibleAvailableCards : Subscriber<CollectionCards>, IPagePrefabProvider, IDeckEditorDropZone
    {
        [SerializeField]
        LayoutAreaPage defaultPage				= null;
        [SerializeField]
        LayoutAreaPage collapsedPage			= null;
        [SerializeField]
        LayoutAreaPage draftPage                = null;

        [SerializeField]
        PageableCardArea area                   = null;

        bool collapsed = false;
        bool inDraft = false;

        /// <summary>
        /// Draft state is read from the composed data on every model change. The area receives null
        /// when the model is not a DeckEditList.
        /// </summary>
        protected override void modelChanged()
        {
            area.Model = model as DeckEditList;
            inDraft = data.Has<DraftData>();
        }

        /// <summary>
        /// Draft takes priority over the collapsed state.
        /// </summary>
        ICardPage IPagePrefabProvider.GetPagePrefab()
        {
            if (inDraft)
            {
                return draftPage;
            }
            else if (collapsed)
            {
                return collapsedPage;
            }
            else
            {
                return defaultPage;
            }
        }

        /// <summary>
        /// Forces a repage so the area picks up the new page prefab.
        /// </summary>
        public void SetState(bool isCollapsed)
        {
            collapsed = isCollapsed;
            area.ForceRepage();
        }

        /// <summary>
        /// This zone is the available-cards list, so drops here count as removal from the deck.
        /// </summary>
        bool IDeckEditorDropZone.IsDeck
        {
            get { return false; }
        }
     }
 }
