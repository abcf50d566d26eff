/*
 * Presents the special powers offered by the current selection node in a dialog, then selects the
 * entity matching the player's pick. On entering, each available entity ID is mapped to its
 * special power type to fill the dialog, a prompt is shown and a presented trigger is signalled.
 * The idle loop polls the dialog each frame; once a type is chosen it selects the matching entity,
 * hides the dialog, signals a chosen trigger, pauses and advances the root.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.eventTriggers;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;
using zen.attributes;
using zen.enums;
using zen.src.menus;
using zen.src.match.monobehaviours;
using zen.src.zen.match;

namespace zen.src.match.selection.nodeCommands{
	[FlavoredClass("SpecialPowerTargetInformation")]
	public class SpecialPowerSelectionNodeCommand : SelectionCommand<IEntityListSelection> {

		/// <summary>
		/// Shared by both steps: enter fills it with power types, and idle reads the chosen type
		/// back from it.
		/// </summary>
		private SpecialPowerSelectionDialog dialog;
		private MatchData matchData;

		public SpecialPowerSelectionNodeCommand(SelectionCommand previous, bool fromCancel) : base(previous, fromCancel){
			dialog = Finder.FindOrThrow<SpecialPowerSelectionDialog>();
			matchData = Finder.FindOrThrow<MatchData>();
		}

		protected override IEnumerator enterFromAdvance(){
			// Each selection must carry a special power type; a missing one throws here.
			IEnumerable<SpecialPowerTypes> keys = Node.AvailableSelections.Select(a => matchData.Entities[a].GetAttribute<SpecialPowerTypes?>(LotusAttributes.SpecialPowerType).Value.Value);
			dialog.Show(keys);
			Finder.FindOrThrow<PromptRenderer>().Show(L.LT("specialpower.prompt"), null, null);
			yield return Finder.FindOrThrow<ClientEventResponder>().SignalTrigger(new SpecialPowersPresentedTrigger());
		}

		protected override IEnumerator idle(){
			while(!Finished){
				SpecialPowerTypes? current = dialog.specialPowerTypeChosen;
				// Null means nothing has been chosen yet, so the loop only waits for the next
				// frame.
				if (current != null){
					// First throws if no selection matches the chosen type.
					Node.Select(Node.AvailableSelections.First(a => matchData.Entities[a].GetAttribute<SpecialPowerTypes?>(LotusAttributes.SpecialPowerType).Value == dialog.specialPowerTypeChosen));
					dialog.Hide();
					yield return Finder.FindOrThrow<ClientEventResponder>().SignalTrigger(new SpecialPowerChosenTrigger());
					// The one second delay keeps the chosen power visible before the step
					// advances.
					yield return new WaitForSeconds(1.0f);
					Node.Root.Advance();
				}
				yield return null;
			}
		}
	}
}
