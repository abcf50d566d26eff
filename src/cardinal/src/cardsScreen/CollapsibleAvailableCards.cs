/*
 * Gives a pageable card area the collection card model and decides which page prefab it lays out.
 * modelChanged passes the model on and notes whether draft data is present. GetPagePrefab returns
 * the draft page first, then the collapsed page, then the default one. SetState changes the
 * collapsed flag and forces the area to repage, and as a drop zone this component reports that it
 * is not the deck.
 */
using UnityEngine;
using hydra.deckeditor;
using cardinal.src.cardsScreen.paging;
using cardinal.src.cardsScreen.data;
using hydra.deckeditor.data;
using solnerex.core.data.composition;
using solnerex.core.collection;
using solnerex.core.progression;
using cardinal.adventure;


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

        protected override void modelChanged()
        {
            area.Model = model;
            inDraft = data.Has<DraftData>();
        }

        ICardPage IPagePrefabProvider.GetPagePrefab()
        {
            // Draft takes precedence over the collapsed state.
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

        public void SetState(bool isCollapsed)
        {
            // The flag is set before repaging, so any prefab lookup during the repage sees the new
            // state.
            collapsed = isCollapsed;
            area.ForceRepage();
        }

        bool IDeckEditorDropZone.IsDeck
        {
            get { return false; }
        }
     }
 }
