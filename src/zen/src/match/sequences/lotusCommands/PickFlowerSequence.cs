/*
 * Plays the picking of a completed flower identified by the sequence's "Flower" data. It hides the
 * prompt and fires a FlowerCompleted event first, then animates each petal move with player and
 * guardian flavors. Petals replay in descending position order 0.3 s apart, and finally the flower
 * is refreshed and the garden renderer is told to pick it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using zen.src.challenges.events;
using zen.src.match.animations.commands;
using zen.src.match.monobehaviours;
using zen.src.match.monobehaviours.renderers.dialogs;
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
using solnerex.core.util;
using zen.enums;

namespace zen.src.match.sequences.lotusCommands
{
	public class PickFlowerSequence : ContextSequence
	{
		[SequenceCommandConstructor("PickFlower")]
		public PickFlowerSequence(SequenceID id, string name, IList<Command> sequence)
			: base(id, name, sequence) {
			var matchData = Finder.FindOrThrow<MatchData>();
			var flower = matchData.Entities[SequenceData<EntityID>("Flower")];
				
		}
		/// <summary>
		/// Copied from the FlowerCompleted event's youControlled value during build.
		/// </summary>
		public bool YouWon {get;private set;}

		protected override void build(SequenceBuilder sequence)
		{
			var matchData = Finder.FindOrThrow<MatchData>();
			
			var flower = matchData.Entities[SequenceData<EntityID>("Flower")];
			var numberOfPetals=flower.GetAttribute(LotusAttributes.NumberOfPetals).Value.Value;
			var flowerCompleted=new FlowerCompleted(flower);
			sequence.Prepend(()=>flowerCompleted.Fire());
			YouWon=flowerCompleted.youControlled;
			// Prepended after the event, so it runs first: the order becomes Hide, then
			// FlowerCompleted.
			sequence.Prepend(Finder.FindOrThrow<PromptRenderer>().Hide());
			
			sequence.WrapAll<EntityMovedCommand>(	
				a=>new RunCommandsInCurveGroup(
					new []{a.Entity},
					context.WithFlavors(new []{
					          	matchData.PlayerFlavorForMove(a), 
								a.Entity.GetGuardianPrefabFlavor()
							}),
					new []{a}
				)
			);
			// Entries that are not PickPetalSequence get int.MaxValue and sort ahead of all
			// petals. Petals at positions 0, 2 and 1 then play as 2, 1, 0.
			sequence.SortByDescending(a =>a is PickPetalSequence?((PickPetalSequence)a).positionInParent:int.MaxValue);
			sequence.WrapEverything(everything=>new RunCommandsStaggered(everything, 0.3f));
			sequence.Append(()=>flower.GetOne <TriggeredComponent>().TriggerUpdate()); //update the flower to make sure we pulled everything off
			sequence.Append(()=>Finder.FindOrThrow<GardenRenderer>().PickFlower(numberOfPetals)); //pick the flower
		}
	}
}
