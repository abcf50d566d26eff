/*
 * Plays a petal trade. For the local player, each move into the hand fires exchange and draw
 * events, and all moves animate in one curve group. Afterwards the drag state and the trade pile
 * display are cleared. For an opponent, the outgoing petals animate first and then the incoming
 * ones, each group alongside the cards that stay in the affected pile.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using zen.src.challenges.events;
using zen.src.match.animations.commands;
using zen.src.match.sequences.zenCommands;
using zen.src.zen.match;
using zen.src.zen.match.pile;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using zen.attributes;

namespace zen.src.match.sequences.lotusCommands
{
	public class TradePetalsSequence : ContextSequence
	{
		[SequenceCommandConstructor("TradePetals")]
		public TradePetalsSequence(SequenceID id, string name, IList<Command> sequence)
			: base(id, name, sequence) {}
		protected override void build(SequenceBuilder sequence)
		{
			var clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
			var matchData = Finder.FindOrThrow<MatchData>();
			
			var currentPlayer=matchData.Entities.Playmat.GetAttribute(LotusAttributes.CurrentTurnPlayer).Value;
			
			if (currentPlayer == matchData.Entities.Players[0].OwningPlayerID)
			{
				// Only moves whose destination is named "hand" receive these events. The draw
				// flags are read before the move, so Children.Count == 1 means the petal was the
				// last in its source pile.
				sequence.AddBeforeAll(_ => new AtomicAction(()=>{
				                                         var move = _ as EntityMovedCommand;
				                                         new YouExchangedPetal().Fire();
				                                         new YouDrewPetal(false, move.Entity.GetAttribute(LotusAttributes.NumberOfGuardians).Value.Value==0, move.Entity.Parent.Children.Count==1).Fire();
				                                         }), 
				                               _ => _ is EntityMovedCommand && ((EntityMovedCommand)_).Destination.GetAttribute(LotusAttributes.Name).Value.ID == "hand");
				sequence.WrapEverything(seq => {
					var entities = seq.OfType<EntityMovedCommand>().Select(a => a.Entity).Distinct();
					var flavor = context;
					var playerFlavor=matchData.PlayerFlavorForMove(sequence.First<EntityMovedCommand>());
					if (playerFlavor != null)
						flavor = flavor.WithFlavors(playerFlavor);
					// The appended action runs after every wrapped command, resetting the dropped
					// drag target and emptying the trade pile presentation area.
					return new RunCommandsInCurveGroup(entities, flavor, seq.Concat(new AtomicAction(()=>{
					                                                                              	clickAndDrag.dropped=null;
					                                                                              	GameObject.Find("Player1/Deck/TradePile").GetComponent<LotusPresentationArea>().ClearEntities();
					                                                                              }).Only().Cast<Command>()));
				});
			} else {
				sequence.WrapEverything (seq => {
					// Outgoing moves are those not headed to the hand. First() below throws
					// InvalidOperationException if there are none, and the same holds for incoming
					// moves.
					var movesToTrade = seq.OfType<EntityMovedCommand> ().Where (a => (string)a.Destination.GetAttribute (LotusAttributes.Name).Value != "hand");
					// Cards left behind in the pile the traded petals leave, and below, cards
					// already in the hand. These are deferred LINQ queries, evaluated only when
					// enumerated.
					var oldCrd = movesToTrade.First().Entity.Parent.Children.Except (movesToTrade.Select (a => a.Entity));
					var tradedMoves = seq.OfType<EntityMovedCommand> ().Where (a => (string)a.Destination.GetAttribute (LotusAttributes.Name).Value == "hand");
					var newCrd = tradedMoves.First().Destination.Children.Except (tradedMoves.Select (a => a.Entity));
					var flavor = context;
					var playerFlavor=matchData.PlayerFlavorForMove(sequence.First<EntityMovedCommand>());
					if (playerFlavor != null)
						flavor = flavor.WithFlavors(playerFlavor);
					
					// Empty, so neither curve group destroys entities.
					var entitiesToDestroy = new EntityComponent[0];
						
					return new RunCommandsInCurveGroup(
						oldCrd,
						movesToTrade.Select(_=>_.Entity),
						entitiesToDestroy,
						flavor,
						movesToTrade.Cast <Command> ()
					).Then(
							new RunCommandsInCurveGroup(
								entitiesToDestroy,
								tradedMoves.Select (_ => _.Entity),
								newCrd,
								flavor,
								seq
							)
						);
				});
			}
		}
	}
}
