/*
 * Runs the step where the player picks an ability by dragging a card, and commits the choice on
 * drop. On entry it shows a prompt and makes cards draggable. The parents of selections not held
 * by player 0 are made draggable. If a selection sits directly under player 0, it is kept in trade
 * and the hand becomes draggable too. The idle coroutine checks the shared ZenClickAndDrag state
 * once per frame until the node finishes. It selects on a guardian drag, trades on a drop over the
 * deck, returns a card on a drop over the UI, and otherwise selects the dropped card. Exit waits
 * for the prompt to hide.
 */
namespace zen.src.match.selection.nodeCommands
{
	using solnerex.core;
	using solnerex.core.commands;
	using solnerex.core.data;
	using solnerex.core.match;
	using solnerex.core.match.selection;
	using solnerex.core.prefabs.implementations.byflavor;
	using solnerex.core.selection.selectionNodeCommands;
	using solnerex.core.util;
	using lotus;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using solnerex.core.ids;
	using zen.attributes;
	using zen.enums;
	using zen.src.match.animations.commands;
	using zen.src.match.monobehaviours;
	using zen.src.zen.match;
	using zen.src.zen.match.pile;
	using zen.src.zen.match.renderer;

	[FlavoredClass("AbilitySelection")]
	public class AbilitySelectionNodeCommand : SelectionCommand<IEntityListSelection>
	{
		private ZenClickAndDrag clickAndDrag;
		private MatchData matchData;
		private PlaymatProvider playmatProvider;
		/// <summary>
		/// Selection whose entity is a direct child of player 0; it is chosen by dropping a card on
		/// player 0's deck, and is null when there is none.
		/// </summary>
		private EntityID trade;

		public AbilitySelectionNodeCommand(SelectionCommand previous, bool fromCancel)
			: base(previous, fromCancel)
		{
			this.clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
			this.matchData = Finder.FindOrThrow<MatchData>();
			this.playmatProvider = Finder.FindOrThrow<PlaymatProvider>();
		}

		protected override IEnumerator enterFromAdvance()
		{
			Finder.FindOrThrow<PromptRenderer>().Show(L.LT("actionphase.prompt"));
			// The parent card is what gets dragged, so later code gets back the selection ID from
			// the dragged entity's first child.
			this.clickAndDrag.EnableClickAndDrag(this
				.Node
				.AvailableSelections
				.Select(a => this.matchData.Entities[a])
				.Where(a => a.Parent != this.matchData.Entities.Players[0])
				.Select(a => a.Parent
				                 .EntityID));
			// FirstOrDefault leaves trade null when no selection belongs directly to player 0,
			// which turns off every deck-trade branch below.
			this.trade = this
				.Node
				.AvailableSelections
				.Where(a => this.matchData.Entities[a].Parent == this.matchData.Entities.Players[0])
				.FirstOrDefault();
			if (this.trade != null)
			{
				var hand = this.matchData.Entities.GetPlayerPile(0, "hand").Children;
				this.clickAndDrag.EnableClickAndDrag(hand.Select(a => a.EntityID));
			}
			yield break;
		}

		protected override IEnumerator idle()
		{
			var hand = this.matchData.Entities.GetPlayerPile(0, "hand");
			while (!this.Finished)
			{
				if (this.clickAndDrag.dragging != null)
				{
					// PeekNode looks at the node for the dragged card without selecting it, so a
					// guardian destination can be committed mid-drag without waiting for a drop.
					var selection = this.Node.PeekNode(this.clickAndDrag.dragging.Children.First().EntityID);
					if (selection != null && selection.Kind == "GuardianDestinationTargetInformation")
					{
						this.Node.Select(this.clickAndDrag.dragging.Children.First().EntityID);
						(this.Node as ISelectionNode).Root.Advance();
					}
					else
					{
						if (this.trade != null)
						{
							this.playmatProvider.playerDeckAnimator.SetBool("Hinted", true);
						}

						// Throws if the dragged card has no petal count; that count picks the
						// FlowerArea to hint.
						int petalNum = this.clickAndDrag.dragging.GetAttribute<int?>(LotusAttributes.NumberOfPetals).Value.Value;
						FlowerArea flowerArea = FlowerArea.GetInstance(petalNum);
						// An empty area gets a flower started so there is a visible place to drop.
						if (!flowerArea.HasChildren())
						{
							Finder.FindOrThrow<GardenRenderer>().StartFlower(petalNum);
						}

						flowerArea.GetComponent<Animator>().SetBool("Hinted", true);
						// This runs every frame while dragging, but only the first pass finds the
						// card in the hand, so the hand is re-laid out without it just once.
						if (hand.Children.Contains(this.clickAndDrag.dragging))
						{
							new RunCommandsInCurveGroup(
								hand.Children,
								selectables: SOLNEREXEnumerable.Only<EntityComponent>(),
								render: SOLNEREXEnumerable.Only<Command>(
									new AtomicAction(() => hand.RemoveChild(this.clickAndDrag.dragging))))
								.Execute();
						}
					}
				}

				if (this.clickAndDrag.dropped != null)
				{
					this.playmatProvider.playerDeckAnimator.SetBool("Hinted", false);
					// Clears the hint on all five areas, 3 to 7, since which one was hinted is not
					// tracked.
					for (int i = 3; i <= 7; i++)
					{
						FlowerArea.GetInstance(i).GetComponent<Animator>().SetBool("Hinted", false);
					}

					Debug.LogWarning("dropped during ability select: (" + this.matchData.Entities.GetPlayerPile(0, "deck").EntityID + ") " + (this.trade != null) + " && " + this.clickAndDrag.DroppedOver(SOLNEREXEnumerable.Only(this.matchData.Entities.GetPlayerPile(0, "deck").EntityID)) + " != null");
					// A drop counts as a trade only when a trade selection exists and the card
					// landed over player 0's deck pile.
					if (this.trade != null && this.clickAndDrag.DroppedOver(SOLNEREXEnumerable.Only(this.matchData.Entities.GetPlayerPile(0, "deck").EntityID)) != null)
					{
						// Input is turned off before advancing, so no further drag can change the
						// choice.
						this.clickAndDrag.DisableClick();
						this.clickAndDrag.DisableClickAndDrag();
						Finder.FindOrThrow<GardenRenderer>().CleanUpFlowers();
						this.Node.Select(this.trade);
						(this.Node as ISelectionNode).Root.Advance();
					}
					else if (this.clickAndDrag.DroppedOverUI())
					{
						// A drop over the UI cancels: the card curves back into the hand, and the
						// coroutine waits for the animation to finish.
						yield return new RunCommandsInCurveGroup(
							SOLNEREXEnumerable.Only<EntityComponent>(),
							SOLNEREXEnumerable.Only(this.clickAndDrag.dropped),
							hand.Children,
							default(PrefabFlavorContext).WithFlavors("Player", "FromDrag", "ToHand"),
							SOLNEREXEnumerable.Only<Command>(
									new AtomicAction(
										() =>
										{
											hand.AddChild(this.clickAndDrag.dropped);
											if (this.clickAndDrag.dropped.GetAttribute<CardTypes?>(LotusAttributes.CardType).Value == CardTypes.Petal)
											{
												int petalNum1 = this.clickAndDrag.dropped.GetAttribute<int?>(LotusAttributes.NumberOfPetals).Value.Value;
												// Pairs with the StartFlower call made while
												// dragging, for a petal whose area is still empty.
												if (!FlowerArea.GetInstance(petalNum1).HasChildren())
												{
													Finder.FindOrThrow<GardenRenderer>().FinishFlower(petalNum1);
												}
											}

											// Clearing dropped stops the next frame from handling
											// the same drop again.
											this.clickAndDrag.dropped = null;
										})));
					}
					else
					{
						this.clickAndDrag.DisableClick();
						this.clickAndDrag.DisableClickAndDrag();
						// Any other drop commits the dropped card's own selection, found through
						// its first child.
						this.Node.Select(this.clickAndDrag.dropped.Children.First().EntityID);
						(this.Node as ISelectionNode).Root.Advance();
					}
				}

				// Waits one frame before checking the drag state again.
				yield return null;
			}

			yield break;
		}

		protected override IEnumerator exitFromAdvance()
		{
			yield return Finder.FindOrThrow<PromptRenderer>().Hide().Execute();
		}
	}
}
