/*
 * Shows one hover copy of the card under the mouse, as a render requester on layer 1. Each card
 * update compares the hovered composition with the cached one, and only a change triggers work, so
 * the copy stays put while the same card is hovered. Moving off every card, or onto one while the
 * info display is busy or a drag is running, destroys the copy. Otherwise the renderer mode and
 * rarity choose one of four prefabs, and the copy is placed at that card's visibility transform.
 */
using System.Collections.Generic;
using cardinal.src.cardsScreen;
using cardinal.src.deckEditor;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.card
{
	public class CollectionEffects : RenderRequester
	{
		[SerializeField] private GameObject tileCardPrefab;
		[SerializeField] private GameObject tileCardLegendaryPrefab;
		[SerializeField] private GameObject fullCardPrefab;
		[SerializeField] private GameObject fullCardLegendaryPrefab;
		private MouseOverArchetypeProvider mouseOverArchetype;
		/// <summary>
		/// Last hovered composition, compared by reference; it moves to the new card even when the
		/// stack check rejects it.
		/// </summary>
		private DataComposition cachedOverCard;
		private GameObject mouseOverInstance;
		/// <summary>
		/// Null until the first copy is positioned, which forces a clear and record on that first
		/// call.
		/// </summary>
		private hydra.deckeditor.data.DeckEditorRendererMode.Modes? currentMode;
		private CardInfoDisplay cardInfoDisplay;
		private DragProvider drag;

		protected override void start()
		{
			Finder.FindOrThrow(out mouseOverArchetype);
			Finder.FindOrThrow(out drag);
			cardInfoDisplay = solnerex.core.Finder.FindOrThrow<CardInfoDisplay>();
		}

		protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			updateMouseover(cards);
		}

		private void updateMouseover(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			// Null when nothing is hovered, which leads to the cleanup branch below.
			DataComposition overCard = mouseOverArchetype.MouseOverCard != null ? mouseOverArchetype.MouseOverCard.Composition : null;
			if (cachedOverCard != overCard)
			{
				cachedOverCard = overCard;

				if (overCard != null && !cardInfoDisplay.Busy && !drag.IsDragging)
				{
					// A rejected stack leaves any existing copy as it is; only the cache is
					// updated.
					if (checkValidStack(overCard.GetOne<hydra.deckeditor.ArchetypeStack>()))
					{
						VisibilityConfiguration config = getConfig(cards, overCard);
						ArchetypeComponent archetype = mouseOverArchetype.MouseOverCard.Archetype;
						Rarities? rarity = archetype.GetOne<HydraRarityData>().Rarity;
						positionMouseOver(config, rarity);
					}
				}
				else
				{
					cleanupMouseOver();
				}
			}
		}

		private void positionMouseOver(VisibilityConfiguration config, Rarities? rarity)
		{
			// Modes other than FullCard and TileCard leave source null, so no copy is
			// instantiated.
			hydra.deckeditor.data.DeckEditorRendererMode.Modes mode = config.GetOne<hydra.deckeditor.data.DeckEditorRendererMode>().Mode;

			GameObject source = null;
			switch (mode)
			{
				case hydra.deckeditor.data.DeckEditorRendererMode.Modes.FullCard:
					source = fullCardPrefab;
					// Only Epic rarity selects the legendary prefab. A null rarity keeps the
					// regular prefab.
					if (rarity != null)
					{
						if (rarity.Value == Rarities.Epic && rarity != null)
						{
							source = fullCardLegendaryPrefab;
						}
					}
					break;
				case hydra.deckeditor.data.DeckEditorRendererMode.Modes.TileCard:
					source = tileCardPrefab;
					if (rarity != null)
					{
						if (rarity.Value == Rarities.Epic && rarity != null)
						{
							source = tileCardLegendaryPrefab;
						}
					}
					break;
			}

			// Clears any previous copy before the chosen prefab is instantiated, and records the
			// mode for the next call.
			if (currentMode != mode || currentMode == null || mouseOverInstance != source)
			{
				cleanupMouseOver();
				currentMode = mode;
			}

			if (mouseOverInstance == null && source != null)
			{
				mouseOverInstance = GameObjectUtil.Instantiate(source, transform);
			}

			if (mouseOverInstance != null)
			{
				// Copies the card's layout transform onto the hover copy so it sits over the
				// hovered card.
				config.Transform.ApplyToTransform(mouseOverInstance.transform);
			}
		}

		private void cleanupMouseOver()
		{
			if (mouseOverInstance != null)
			{
				GameObjectUtil.Destroy(mouseOverInstance.gameObject);
				mouseOverInstance = null;
			}
		}

		/// <summary>
		/// The base accepts every stack. Subclasses override this to limit which hovered cards get
		/// a copy.
		/// </summary>
		protected virtual bool checkValidStack(hydra.deckeditor.ArchetypeStack stack)
		{
			return true;
		}

		/// <summary>
		/// Fixed layer index reported by this requester.
		/// </summary>
		public override int Layer
		{
			get { return 1; }
		}
	}
}
