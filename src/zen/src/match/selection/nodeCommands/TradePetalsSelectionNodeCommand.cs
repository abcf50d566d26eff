/*
 * Runs the petal-trade selection step, where the player drags entities onto their deck to move
 * them into the trade pile. The deck's Animator bool Hinted is set while something is dragged and
 * cleared on a drop and on both exits. On each frame idle polls ZenClickAndDrag and handles any
 * drop. The step ends when no selections remain or the prompt is accepted, and a cancel unwinds
 * the cancellable choices.
 */
using System.Collections;
using System.Linq;
using solnerex.core.util;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.prefabs.implementations.byflavor;
using solnerex.core.selection.selectionNodeCommands;
using UnityEngine;
using zen.src.zen.match.pile;
using zen.src.zen.match;

namespace zen.src.match.selection.nodeCommands {
	[FlavoredClass("TradePetalsTargetInformation")]
	public class TradePetalsSelectionNodeCommand : SelectionCommand<IEntityListSelection> {
		private ZenClickAndDrag clickAndDrag;
		private global::zen.src.zen.match.MatchData matchData;
		private global::zen.src.match.monobehaviours.PromptRenderer promptRenderer;

		public TradePetalsSelectionNodeCommand(SelectionCommand previous, bool fromCancel) : base(previous, fromCancel) {
			this.clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
			this.matchData = Finder.FindOrThrow<global::zen.src.zen.match.MatchData>();
			this.promptRenderer = Finder.FindOrThrow<global::zen.src.match.monobehaviours.PromptRenderer>();
		}
		
		// State stuff
		protected override IEnumerator enterFromAdvance()
		{
			if(Node.AvailableSelections.Count > 1) //don't prompt in time trap
				this.promptRenderer.Show(L.LT("trade.prompt"), L.LT("done"), L.LT("cancel"));
			GameObject.Find("Player1/Deck").GetComponent<Animator>().SetBool("Hinted", false);
			yield break;
		}
		
		protected override IEnumerator idle(){
			while(!Finished)
			{
				if(clickAndDrag.dragging != null)
				{
					GameObject.Find("Player1/Deck").GetComponent<Animator>().SetBool("Hinted", true);
				}
				if(clickAndDrag.dropped != null)
				{
					GameObject.Find("Player1/Deck").GetComponent<Animator>().SetBool("Hinted", false);
					// A drop counts only when it is over player 0's deck pile; any other drop is
					// animated back to the hand.
					if ((clickAndDrag.DroppedOver(matchData.Entities.GetPlayerPile (0, "deck").EntityID.Only())) != null)
					{
						Node.Select(clickAndDrag.dropped.EntityID);
				        if(!Node.AvailableSelections.IsEmpty())
						{
							// The animation into the trade pile runs only while selections remain.
							// Its action adds the entity to TradePile and then clears dropped, so
							// the next frame does not handle it again.
							yield return CommandUtil.Execute(new global::zen.src.match.animations.commands.RunCommandsInCurve(clickAndDrag.dropped,
								new PrefabFlavorContext().WithFlavors("Player", "FromDrag", "ToTrade"), 
								new AtomicAction(
									() => {
										GameObject.Find("Player1/Deck/TradePile").GetComponent<LotusPresentationArea>().AddEntity(clickAndDrag.dropped);
										this.clickAndDrag.dropped = null;
								    }
								)));
						}
						// Restarting drag with the current AvailableSelections picks up any change
						// that Select made to them.
						clickAndDrag.DisableClickAndDrag();
						clickAndDrag.EnableClickAndDrag(Node.AvailableSelections);
					}
					else
					{
					yield return CommandUtil.Execute(new global::zen.src.match.animations.commands.RunCommandsInCurve(clickAndDrag.dropped,
						new PrefabFlavorContext().WithFlavors("Player", "FromDrag", "ToHand"), 
						new AtomicAction(
							() => {
								this.clickAndDrag.dropped = null;
							}
							)));
					}
				}
				if(Node.AvailableSelections.IsEmpty() || promptRenderer.Accepted)//done
				{
					Node.Root.Advance();
					// Hide is started without being yielded on, so the loop does not wait for it.
					CommandUtil.Execute(promptRenderer.Hide());
				}
				if(promptRenderer.Cancelled){
					Selection selection = Finder.FindOrThrow<Selection>();
					// The loop depends on Cancel changing CurrentChoice. It stops at the first
					// choice that cannot be cancelled, or when none remain.
					while(selection.CurrentChoice != null && selection.CurrentChoice.MayCancel){
						selection.CurrentOffer.Cancel();
					}
					// Clearing the clicks stops Cancelled from triggering again on the next frame.
					promptRenderer.ResetClicks();
				}
				yield return null;
			}
		}
		
		protected override IEnumerator exitFromAdvance()
		{
			clickAndDrag.DisableClickAndDrag();
			GameObject.Find("Player1/Deck").GetComponent<Animator>().SetBool("Hinted", false);
			yield break;
		}

		protected override
		IEnumerator exitFromCancel()
		{
			clickAndDrag.DisableClickAndDrag();
			GameObject.Find("Player1/Deck").GetComponent<Animator>().SetBool("Hinted", false);
			yield break;
		}
	}
}
