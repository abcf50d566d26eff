/*
 * Adds the 'autodraft' cheat, which finishes a deck-editor draft by moving the first card stack
 * into the deck again and again. First it checks for a deck-edit scene, an initialized model that
 * is a draft, a mode other than the adventure view, and a collection that still has cards. If any
 * check fails it logs an error and ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.cheats;
using solnerex.core.collection;
using solnerex.core.commands;
using UnityEngine;
using cardinal.src.deckEditor.composition.commands;
using cardinal.adventure;

namespace game.src.cheats
{
	public class AutoDraftCheatCommand : Command
	{
		[CheatCommandConstructor("autodraft", true)]
		public AutoDraftCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
		:
		base()
		{
		}

		protected override IEnumerator execute ()
		{
			DeckEditScene deckEdit;
			
			if (!Finder.TryFind<DeckEditScene>(out deckEdit))
			{
				Debug.LogError(":: AUTODRAFT :: Not in DeckEditor scene?");
			}
			else if (deckEdit.Model == null)
			{
				Debug.LogError(":: AUTODRAFT :: DeckEditor Model not initialized.");
			}
			else 
			{
				var draftModel = deckEdit.Model as AdventureDraftModel;
				
				if (draftModel == null)
				{
					Debug.LogError(":: AUTODRAFT :: You don't seem to be drafting?");
				}
				else if (draftModel.CurrentMode == DeckEditorModes.AdventureView)
				{
					Debug.LogError(":: AUTODRAFT :: Drafting seems to be done?");
				}
				else if (draftModel.Collection.TotalCardCount == 0)
				{
					Debug.LogError(":: AUTODRAFT :: You don't have any cards to draft?");
				}
				else 
				{
					bool keepDrafting = true;

					while (keepDrafting)
					{
						// Both checks run again on each pass because each move changes the
						// collection and may end the draft. The loop stops on either one.
						if (draftModel.CurrentMode == DeckEditorModes.AdventureView || draftModel.Collection.TotalCardCount == 0)
						{
							keepDrafting = false;
						}
						else 
						{
							yield return CommandUtil.Execute(new MoveToDeck(deckEdit, draftModel.Collection.UnfilteredStacks[0].Archetype));
						}
					}
				}
			}
			
			yield break;
		}
	}
}
