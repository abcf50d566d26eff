/*
 * Adds, on top of the hover copy, a brief effect that follows a card just moved into the deck.
 * PlayMoveEffect queues an archetype id. On the next card update, a deck-sourced stack with that
 * id either gets a new instance of the added-to-deck effect or has its running effect's end time
 * pushed back. Each update also moves live effects to their card's position in the deck viewport,
 * drops destroyed ones, and clears the queue. Hover copies are limited to draggable stacks from
 * the collection.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.deckEditor;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using ArchetypeStack = hydra.deckeditor.ArchetypeStack;

namespace cardinal.src.card
{
	public class DeckEditorEffects : CollectionEffects
	{
		private DeckEditScene scene;

		[SerializeField] private MatchEffectConfig addedToDeck;

		private Viewport deckViewport;

		/// <summary>
		/// Ids queued since the last update. The list is cleared at the end of every update, so an
		/// id whose card is absent from that update is dropped.
		/// </summary>
		private List<ArchetypeID> movedToDeckCards = new List<ArchetypeID>();
		/// <summary>
		/// The running effect per card, with its end time below in Time.time seconds. Both entries
		/// are added together in the coroutine and removed together.
		/// </summary>
		private Dictionary<DataComposition, MatchEffectConfig> currentCardEffects = new Dictionary<DataComposition, MatchEffectConfig>();
		private Dictionary<DataComposition, float> currentCardEffectDuration = new Dictionary<DataComposition, float>();

		private Viewport DeckViewport
		{
			get
			{
				// Found on first use and then cached.
				if (deckViewport == null)
				{
					deckViewport = Finder.FindOrThrow<DeckListViewportParent>().Viewport;
				}

				return deckViewport;
			}
		}

		protected override void start()
		{
			base.start();
			scene = Finder.FindOrThrow<DeckEditScene>();
		}

		protected override bool checkValidStack(ArchetypeStack stack)
		{
			return scene.Model.CardIsDraggable(stack) &&
			       stack.GetOne<ArchetypeSourceData>().Source == ArchetypeSourceData.Sources.Collection;
		}

		protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			base.updateCards(cards);
			updateMoveToDeck(cards);
		}

		private void updateMoveToDeck(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			foreach (var card in cards)
			{
				ArchetypeStack stack;
				// The count check skips the component lookup when nothing is queued.
				if (movedToDeckCards.Count > 0 && card.Key.TryGetOne(out stack))
				{
					if (movedToDeckCards.Contains(stack.Archetype.ArchetypeID) &&
					    card.Key.GetOne<ArchetypeSourceData>().Source == ArchetypeSourceData.Sources.Deck)
					{
						if (!currentCardEffects.ContainsKey(card.Key))
						{
							MatchEffectConfig newEffect = GameObjectUtil.Instantiate(addedToDeck, transform);
							StartCoroutine(playMoveEffect(card.Key, newEffect));
						}
						else
						{
							// For a card whose effect is already playing, the end time is
							// extended. Example: at time 10 with a block duration of 0.5, the
							// effect now runs until 10.5.
							currentCardEffectDuration[card.Key] = Time.time + currentCardEffects[card.Key].BlockDuration;
						}
						// Removing from the queue here is fine, because the loop iterates the
						// cards dictionary and not this list.
						movedToDeckCards.Remove(stack.Archetype.ArchetypeID);
					}
				}

				if (currentCardEffects.Count > 0 && currentCardEffects.ContainsKey(card.Key))
				{
					// After the coroutine destroys an effect, Unity's null comparison reports it
					// as null, and its entries are purged here on the next update.
					if (currentCardEffects[card.Key] != null)
					{
						currentCardEffects[card.Key].transform.position = DeckViewport.GlobalPointToViewportPosition(cards[card.Key].Transform.position);
					}
					else
					{
						currentCardEffects.Remove(card.Key);
						currentCardEffectDuration.Remove(card.Key);
					}
				}
			}
			movedToDeckCards.Clear();
		}

		public void PlayMoveEffect(ArchetypeID card)
		{
			if (!movedToDeckCards.Contains(card))
			{
				movedToDeckCards.Add(card);
			}
		}

		private IEnumerator playMoveEffect(DataComposition key, MatchEffectConfig matchEffect)
		{
			currentCardEffects.Add(key, matchEffect);
			currentCardEffectDuration.Add(key, Time.time + matchEffect.BlockDuration);
			// Polls every frame so that extensions written by updateMoveToDeck take effect.
			while (Time.time < currentCardEffectDuration[key])
			{
				yield return null;
			}
			Destroy(matchEffect.gameObject);
		}
	}
}
