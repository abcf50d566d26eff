/*
 * Replays a death's commands, turning each discard into a card-death command that is told whether
 * a deadly effect was in the same sequence. The constructor records the entity of the first
 * discard and whether any DeadlyEffectCommand appears.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using hydra.match.commands.sequences;

public class DeathSequence : CardinalSequence
{
	public readonly bool HasDeadly;
	public readonly EntityID EntityID;
	
	
	[SequenceCommandConstructor("Death")]
	public DeathSequence(SequenceID id, string name, IList<Command> sequence)
	: base(id, name, sequence)
	{
		HasDeadly = false;
		EntityID = null;
		for(int i = 0; i < sequence.Count; ++i)
		{
			if(sequence[i] is DeadlyEffectCommand)
			{
				HasDeadly = true;
			}
			
			// Only the first discard sets EntityID; DeathWrapperSequence looks the dead card up by
			// it.
			if(EntityID == null && sequence[i] is DiscardSequence)
			{
				EntityID = ((DiscardSequence)sequence[i]).PrimaryMove.EntityID;
			}
		}
	}
	
	protected override IEnumerator executeSequence()
	{
		for (int i = 0; i < sequence.Count; ++i)
		{
			Command command = sequence[i];
			if (command is DiscardSequence)
			{
				DiscardSequence discard = (DiscardSequence)command;
				// Turning this off makes the discard skip its own move animation branch.
				discard.AnimateMove = false;
				command = new CardDeathCommand(discard, HasDeadly);
			}
			while (command.MoveNext())
			{
				yield return command.Current;
			}
		}
	}
}
