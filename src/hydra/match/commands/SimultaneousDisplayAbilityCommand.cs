/*
 * Builds one DisplayAbilityNode for each entry in AbilityEffects, runs all of them through
 * ExecuteParallel, and passes on its steps until it finishes. The node for index i uses the i-th
 * ability effect, the i-th target and the i-th sound effect, all with the message's source
 * EntityID. For example, with three ability effects and two sound effects, the third node gets a
 * null sound.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using hydra.match.messages;

using cardinal.attributes;

using solnerex.core.commands;
using solnerex.core.match.commands;

namespace hydra.match.commands
{
	public class SimultaneousDisplayAbilityCommand : SequenceEffect<SimultaneousDisplayAbilityEffect>
	{
		private readonly SimultaneousDisplayAbilityEffect effects;

		[MessageCommandConstructor]
		public SimultaneousDisplayAbilityCommand(SimultaneousDisplayAbilityEffect effects) : base(effects)
		{
			this.effects = effects;
		}

		protected override IEnumerator execute()
		{
			List<Command> cmds = new List<Command>();

			if (this.effects == null)
			{
				Debug.LogError("effects is null!");
			}

			if (this.effects.AbilityEffects == null)
			{
				Debug.LogError("ability effects is null");
			}

			for (int i = 0; i < this.effects.AbilityEffects.Length; ++i)
			{
				AbilityEffects abEffects = this.effects.AbilityEffects[i];
				// Targets needs at least as many entries as AbilityEffects, because it is indexed
				// with the same i.
				var targets = this.effects.Targets[i];
				// A null SoundEffects array, or one shorter than i + 1, gives this node a null
				// sound.
				var soundFx = (this.effects.SoundEffects == null || this.effects.SoundEffects.Length <= i) ? null :
					this.effects.SoundEffects[i];
				DisplayAbilityNode nd = new DisplayAbilityNode(this.effects.EntityID, targets, abEffects, soundFx);
				cmds.Add(nd);
			}
			ExecuteParallel prll = new ExecuteParallel(cmds);
			while (prll.MoveNext())
			{
				yield return prll.Current;
			}
		}
	}
}
