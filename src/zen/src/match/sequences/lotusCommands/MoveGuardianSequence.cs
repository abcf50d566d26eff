/*
 * Plays a guardian move using the moved guardian's prefab flavor, and after each move asks the
 * pile it came from to refresh.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.prefabs.implementations;
using solnerex.core.prefabs.implementations.byflavor;
using zen.attributes;
using zen.match;
using zen.src.match.commands;
using zen.src.match.sequences.zenCommands;

namespace zen.src.match.sequences.lotusCommands
{
	public class MoveGuardianSequence : ContextSequence
	{
		[SequenceCommandConstructor("MoveGuardian")]
		public MoveGuardianSequence(SequenceID id, string name, IList<Command> sequence)
			: base(id, name, sequence) {}
		
		protected override PrefabFlavorContext configureContext(PrefabFlavorContext context)
		{
			var flavor=string.Empty;
			var move = sequence.OfType<EntityMovedCommand>().FirstOrDefault();
			if (move!=null)
				flavor=move.Entity.GetGuardianPrefabFlavor();
			// If the command list has no move or the flavor is empty, the base context is returned
			// unchanged.
			return string.IsNullOrEmpty(flavor)?
				base.configureContext(context):
				base.configureContext(context).WithFlavors(flavor);
		}

		protected override void build(SequenceBuilder sequence)
		{
			sequence.AddAfterAll<EntityMovedCommand>(move=>{
				// Parent is read when the builder invokes this factory, so the captured pile is
				// the entity's parent at build time rather than after the move.
				var source = move.Entity.Parent;
				return new AtomicAction(()=>source.GetOne<TriggeredComponent>().TriggerUpdate());
			});
		}
	}
}
