/*
 * Plays a rout sequence and replaces its primary entity move with an animated move tagged as a
 * bounce. The constructor finds the first RoutEffectCommand and then the first later move of that
 * effect's source entity. configureContext adds the bounce tag. Execution steps the commands in
 * order and swaps in the animation for the primary move.
 */
using solnerex.core.match.sequence;
using solnerex.core.match.commands;
using solnerex.core.match.sequence.commands;
using solnerex.core.commands;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.account;
using solnerex.core.match;
using solnerex.core.ids;
using cardinal.match;
using hydra.match.commands;
using hydra.match.abilities.rout.commands;
using cardinal.src.match.sequences;
using cardinal.src.match.animations.commands;
using hydra.attributes;
using solnerex.core.match.commands.messageCommands;
using cardinal.src.prefabs;

namespace hydra.match.commands.sequences
{
	public class BounceSequence : CardinalSequence
	{
		public readonly EntityMovedCommand PrimaryMove;
		
		[SequenceCommandConstructor("RoutSequence")]
		public BounceSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
			RoutEffectCommand rout = null;
			foreach (var command in sequence)
			{
				// Commands before the rout effect are skipped, and a move counts only if it comes
				// after the rout and moves the effect's source.
				if (rout == null)
				{
					rout = command as RoutEffectCommand;
					continue;
				}
				
				var move = command as EntityMovedCommand;
				
				if (move != null && move.EntityID == rout.Effect.Source)
				{
					this.PrimaryMove = move;
					break;
				}
			}
			
			// Missing parts are only logged. With no primary move, no command matches it, and
			// every command plays unchanged.
			if (rout == null)
			{
				Debug.LogError("RoutEffect not found!");
			}

			if (this.PrimaryMove == null)
			{
				Debug.LogError("Primary Move not found!");
			}
		}

		protected override KabbageContext configureContext(KabbageContext context)
		{
			return base.configureContext(context)
				.WithSequence(SequenceTags.Bounce);
		}
		
		protected override IEnumerator executeSequence()
		{
			for (var i = 0; i < this.sequence.Count; ++i)
			{
				var command = this.sequence[i];
				if (command == this.PrimaryMove)
				{
					KabbageContext context = this.context;
					// A Free attribute set to true adds the beneficial flavor to the animation
					// context.
					if (this.GetAttribute<bool?>(HydraAttributes.Free).Value == true)
					{
						context = context.WithFlavor(KabbageFlavors.Beneficial);
					}
					
					command = new KabbageAnimateMove(this.PrimaryMove, context);
				}
				foreach (var step in command)
				{
					yield return step;
				}
			}
		}
	}
}
