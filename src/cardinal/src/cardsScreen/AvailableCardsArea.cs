/*
 * Picks which page layout the pageable card area instantiates for the available-cards list. The
 * choice depends on screen shape, on whether the list shows tiles or cards, and on whether draft
 * data is present. Model updates are forwarded to the sibling pageable area, which asks this
 * component for its page prefab.
 */
using cardinal.src.cardsScreen.paging;
using solnerex.core.subscriptions;
using hydra.deckeditor.data;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
	[RequireComponent(typeof(PageableCardArea))]
	public class AvailableCardsArea : Subscriber<CollectionCards>, IPagePrefabProvider, IDeckEditorDropZone
	{
		[SerializeField] float narrowThreshhold = 1.3333334f;

		[SerializeField] LayoutAreaPage narrowTile;
		[SerializeField] LayoutAreaPage wideTile;
		[SerializeField] LayoutAreaPage narrowCard;
		[SerializeField] LayoutAreaPage wideCard;
		[SerializeField] LayoutAreaPage narrowDraft;
		
		bool inDraft;
		PageableCardArea area;

		void Awake()
		{
			area = gameObject.GetComponentOrThrow<PageableCardArea>();
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			area.Model = model;
			inDraft = data.Has<cardinal.adventure.DraftData>();
		}
		
		ICardPage IPagePrefabProvider.GetPagePrefab()
		{
			LayoutAreaPage component;

			float aspectRatio = ScreenResolution.Current.Aspect;

			// Ratios above the threshold count as wide, so a 16:9 screen (about 1.78) takes the
			// wide pages; ratios at or below it take the narrow ones.
			if (aspectRatio > narrowThreshhold)
			{
				if (this.model.State == DeckEditList.ItemState.Tile)
				{
					component = this.wideTile;
				}
				else
				{
					// Draft card pages use the narrow draft layout even on wide screens.
					component = inDraft ? this.narrowDraft : this.wideCard;
				}
			}
			else
			{
                if (this.model.State == DeckEditList.ItemState.Tile)
				{
					component = this.narrowTile;
				}
				else
				{
                    component = inDraft ? this.narrowDraft : this.narrowCard;
				}
			}
			
			return component;
		}

		bool IDeckEditorDropZone.IsDeck => false;
	}
}
