/*
 * Starts dragging a card in the deck editor, and does so only outside the Quest, Conquest and
 * Chaos draft modes. It finds the card under the press and picks a drag state from where that card
 * comes from. For collection cards it first runs the PreMoveToDeck check, then records the drag in
 * the deck's DeckDragState.
 */
using System;
using System.Collections;
using cardinal.src.deckEditor;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.input;
using solnerex.core.input.click;
using hydra.deckeditor.data;
using UnityEngine;

namespace hydra.deckeditor.commands
{
  public class BeginDrag : Command
  {
    private readonly DataComposition deck;
    private readonly Press press;

    public BeginDrag(DataComposition deck, Press press)
    {
      // Both arguments are required: execute reads DeckDragState from deck and the hit transforms
      // from press.
      if (deck == null)
      {
        throw new ArgumentNullException("Deck is null");
      }
      if (press == null)
      {
        throw new ArgumentNullException("Press is null");
      }
      this.deck = deck;
      this.press = press;
    }

    protected override IEnumerator execute()
    {
      var dragState = deck.GetOne<DeckDragState>();
      var stack = GameObjectUtil.GetComponentInVisualAncestry<ArchetypeStackCardRenderer>(press.Down.Hit.Value.Transforms);
      var draftProvider = DataProvider.Get<EditDeckProvider>();
      var src = stack.Model.GetOne<ArchetypeSourceData>();

      if ((draftProvider.Mode != DeckEditorModes.Conquest) && (draftProvider.Mode != DeckEditorModes.Quest) && (draftProvider.Mode != DeckEditorModes.Chaos))
      {
        // Deck cards can be dragged only when DeckCards allows removal; collection cards always
        // pass this check.
        if ((src.Source != ArchetypeSourceData.Sources.Deck) || (deck.GetOne<DeckCards>().CanRemove))
        {
          var card = stack.Model.Archetype;
          DeckDragState.DragStates state;
          switch (src.Source)
          {
            case ArchetypeSourceData.Sources.Collection:
              state = DeckDragState.DragStates.DraggingFromAvailable;
              break;
            case ArchetypeSourceData.Sources.Deck:
              state = DeckDragState.DragStates.DraggingFromDeck;
              break;
            // An unknown source logs an error and falls back to Off.
            default:
              state = DeckDragState.DragStates.Off;
              Debug.LogError("No switch for Source " + src.Source.ToString());
              break;
          }
          if (state == DeckDragState.DragStates.DraggingFromAvailable)
          {
            var scene = Finder.FindOrThrow<DeckEditScene>();
            var tryMove = new PreMoveToDeck(scene, card, true);
            // The pre-move check is stepped through by hand so that its coroutine yields through
            // this command. If it refuses, the state becomes Off.
            while (tryMove.MoveNext())
            {
              yield return tryMove.Current;
            }
            if (tryMove.Allowed == false)
            {
              state = DeckDragState.DragStates.Off;
            }
          }

          // Start drag if not a swipe down of a card in a deck that can be removed.
          if ((state != DeckDragState.DragStates.DraggingFromDeck) || (!press.IsDraggingVertically()))
          {
            // An Off state, from a refused check or an unknown source, still reaches StartDrag.
            dragState.StartDrag(state, press, card);
          }
        }
      }
    }
  }
}
