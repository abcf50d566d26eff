using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using zen.src.match.animations.commands;
using UnityEngine;
using zen.src.match.monobehaviours;
using solnerex.core.networking;
using solnerex.core.util;
using zen.src.prefabs;
using zen.src.preferences;
using zen.src.challenges.definitions;
using zen.src.challenges.events;
using zen.enums;
using zen.match;
using zen.attributes;

namespace zen.src.match.sequences.zenCommands
{
	/// <summary>
	/// Yields one frame per command in the sequence without executing any of them, so three
	/// commands take three frames.
	/// </summary>
	public class PassToPlayerSequence : ZenSequence
	{
		[SequenceCommandConstructor("PassToPlayer")]
		public PassToPlayerSequence (SequenceID id, string name, IList<Command> sequence) : base (id, name, sequence)
		{
		}

		protected override IEnumerator executeSequence ()
		{
			foreach (var command in sequence)
			{
				yield return null;
			}
		}
	}
}
