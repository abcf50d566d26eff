/*
 * Lets the player turn a tile that was already chosen in the parent entity-list selection.
 * Entering stores the tile's override orientation and enables clicks on it. While idle, each click
 * turns the tile one step right once the previous turn ends, except on gamepad. Confirm selects
 * the resulting absolute orientation and Back cancels the root. Skip and a cancelled exit both
 * restore the stored orientation.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.match.data;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;
using solnerex.core.input.compositeModule;
using UnityEngine;
using UnityEngine.EventSystems;
using zen.src.match.data;
using System.Linq;
using zen.attributes;
using zen.src.match.monobehaviours;
using zen.src.zen.match.pile;
using zen.src.challenges.events;

namespace zen.src.match.selection.commands
{
	using PromptRenderer = global::zen.src.match.monobehaviours.PromptRenderer;
	class RotateTileOrientationSelectionCommand : SelectionCommand<ICustomChoice> 
	{
		private ZenClickAndDrag clickAndDrag;
		private Transform pondArea;
		private ZenHinter hinter;
		private EntityComponent selectedTile;
		private int originalOverrideOrientation;

		public RotateTileOrientationSelectionCommand(
				SelectionCommand previous,
				bool fromCancel
		) : base(previous, fromCancel) {
			// These lookups run at construction, so all three objects must already exist then or
			// FindOrThrow fails.
			clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
			pondArea = Finder.FindOrThrow<PondArea>().transform;
			hinter = Finder.FindOrThrow<ZenHinter>();
		}


		protected override IEnumerator enterFromAdvance() {
			Finder
				.FindOrThrow<PromptRenderer>()
				.ShowChoice(
						"Rotate the Tile to a new orientation",
						PromptRenderer.PromptType.RotateATileOrientation,
						Confirm,
						Back,
						"Confirm",
						"Back",
						null,
						null,
						Skip
						);		
			// The parent must be an IEntityListSelection with at least one previous selection;
			// otherwise the cast gives null or First throws.
			EntityID clickableID =
				(Node.Parent as IEntityListSelection)
				.PreviousSelections
				.First();
			clickAndDrag.EnableClick(clickableID);
			selectedTile = Finder.FindOrThrow<EntitiesProvider>().Entities.All[clickableID];
			originalOverrideOrientation = selectedTile.GetOne<OrientationOverrideData>().Orientation;
			// With non-gamepad input the tile is turned one step on entry, so an immediate Confirm
			// already counts as a change; gamepad users start unrotated.
			if(GameObjectUtil.GetComponentOrThrow<CurrentInputModuleType>(EventSystem.current).CurrentType != "Gamepad")
				selectedTile.GetOne<OrientationOverrideData>().RotateRight();
			yield break;
		}

		private void Confirm() {
			int newOrientation = selectedTile.GetOne<OrientationOverrideData>().Orientation;
			if(newOrientation != originalOverrideOrientation) {
				// The override is relative to the tile's starting orientation, and a null value
				// counts as 0. For example, an override of 3 with a starting orientation of 2
				// selects (3 + 2) % 4 = 1.
				int tileStartingOrientation = selectedTile.GetAttribute<int?>(ZenAttributes.Orientation).Value ?? 0;
				new RotateTileEvent().Fire();
				Node.Select((newOrientation + tileStartingOrientation) % 4);
				Node.Root.Advance();
			} else {
				// An unchanged orientation does not advance; the prompt text is only rewritten
				// with the verb in bold.
				Finder.FindOrThrow<PromptRenderer>().UpdatePromptText("<b>Rotate</b> the Tile to a new orientation");
			}
		}

		private void Back() {
			Node.Root.Cancel();
		}

		private void Skip() {
			Selection selection = Finder.FindOrThrow<Selection>();
			// Cancels offers one at a time until none remains or the current one cannot be
			// cancelled.
			while (selection.CurrentOffer != null && selection.CurrentOffer.MayCancel){
				selection.CurrentOffer.Cancel();
			}
			selectedTile.GetOne<OrientationOverrideData>().RotateTo(originalOverrideOrientation);
		}

		protected override IEnumerator idle() {
			while(!Finished){
				IEntityListSelection parentSelection = (Node.Parent as IEntityListSelection);
				// A click counts only if it hit an entity among the parent's previous selections.
				// Clearing lastClicked afterwards means each click is handled once.
				if(clickAndDrag.lastClicked != null && parentSelection != null && parentSelection.PreviousSelections.Contains(clickAndDrag.lastClicked.EntityID)) {
					OrientationOverrideData orientationOverride =
						selectedTile
							.GetOne<OrientationOverrideData>();
					// Waits for any running rotation curve to finish before starting another.
					while (!orientationOverride.Curve.Completed) {
						yield return null;
					}
					if(GameObjectUtil.GetComponentOrThrow<CurrentInputModuleType>(EventSystem.current).CurrentType != "Gamepad") {
						//rotate the tile again
						orientationOverride.RotateRight();
						yield return new WaitForSeconds(1f);
					}
					//forget last clicked
					clickAndDrag.lastClicked = null;
				}
				yield return null;
			}
		}

		protected override IEnumerator exitFromCancel() {
			//Make sure we leave the tile rotated like it should be for the next player.
			OrientationOverrideData orientationOverride =
				selectedTile
				.GetOne<OrientationOverrideData>();
			while (!orientationOverride.Curve.Completed) {
				yield return null;
			}
			orientationOverride.RotateTo(originalOverrideOrientation);
		}
		
		protected override IEnumerator exitFromAdvance() {
			yield return Finder
				.FindOrThrow<PromptRenderer>()
				.Hide();
			clickAndDrag.DisableClick();
		}
	}
}
