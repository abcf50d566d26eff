/*
 * Plays petals being placed on a flower, which is the destination of the first move. If the
 * flower's area is empty, the garden renderer starts a flower first; otherwise the area's
 * overrides are cleared at build time. The local player's moves each fire a YouPlayedPetal event,
 * while an opponent's moves are shown through the petal presentation area with the Opponent
 * flavor.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using zen.src.challenges.events;
using zen.src.match.animations.commands;
using zen.src.match.commands;
using zen.src.match.sequences.zenCommands;
using zen.src.zen.match;
using zen.src.zen.match.pile;
using zen.src.zen.match.renderer;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using zen.attributes;

namespace zen.src.match.sequences.lotusCommands
{
	
	
	public class PlayPetalsSequence : ContextSequence
	{
		
		[SequenceCommandConstructor("PlayPetals")]
		
		public PlayPetalsSequence(SequenceID id, string name, IList<Command> sequence)
			: base(id, name, sequence) {}
		protected override void build(SequenceBuilder sequence)
		{
			var flower = sequence.First<EntityMovedCommand>().Destination;
			
			var numberOfPetals=flower.GetAttribute(LotusAttributes.NumberOfPetals).Value.Value;
			var area = FlowerArea.GetInstance(numberOfPetals);
			
			if (!area.HasChildren())
			{
			    sequence.Prepend(()=>Finder.FindOrThrow<GardenRenderer>().StartFlower(numberOfPetals));
			} else
				area.ClearOverrides();
			
			var matchData = Finder.FindOrThrow<MatchData>();
			var currentPlayer=matchData.Entities.Playmat.GetAttribute(LotusAttributes.CurrentTurnPlayer).Value;
			if (currentPlayer == matchData.Entities.Players[0].OwningPlayerID)
			{
				var numberOfMoves=sequence.All<EntityMovedCommand>().Count();
				// Shared by every closure below and cleared after the first event, so only the
				// first event fired can carry a true third flag.
				var firstPetal=true;
				sequence.AddBeforeAll<EntityMovedCommand>(move=>
					new AtomicAction(
						()=>{
							// The third flag is checked just before its move runs. With 3 moves,
							// it is true only if the destination already holds 3 children when the
							// first event fires.
							new YouPlayedPetal(
								move.Entity.GetAttribute(LotusAttributes.NumberOfPetals).Value.Value,
								move.Entity.GetAttribute(LotusAttributes.NumberOfGuardians).Value.Value,
								firstPetal && move.Destination.Children.Count==numberOfMoves).Fire();
							firstPetal=false;
						}
					));
				
			} else {
				sequence.WrapEverything(everything=>
					new RunCommandsThroughPresentationArea(GameObject.Find("PetalPresent/Pile").GetComponent<LotusPresentationArea>(), "PetalPresent", context.WithFlavors("Opponent"), everything)
				);
			}
		}
	}
}
