/*
 * Plays a dedication's lantern moves one after another, then reads those moves to fire challenge
 * events and closes the dedication panel. The scan notes whether any lantern went to player one,
 * counts moves into the playmat's wild lantern pile and keeps a dedication type, and these
 * together pick the events. The panel is hidden through animator flags and polled once per frame
 * until its layers reach hidden states, after which the animator is disabled and the provider's
 * dedicationShown is cleared.
 */
using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using System.Collections;
using System.Collections.Generic;
using zen.enums;
using zen.data;
using zen.src.challenges.definitions;
using zen.src.challenges.events;
using zen.src.match.animations.commands;
using zen.src.match.monobehaviours;
using zen.src.preferences;
using zen.src.prefabs;
using UnityEngine;
using zen.match;
using zen.attributes;

namespace zen.src.match.sequences.zenCommands
{
	public class DedicateLanternsSequence : ZenSequence
	{
		[SequenceCommandConstructor("DedicateLanterns")]
		public DedicateLanternsSequence (SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
		}

		protected override IEnumerator executeSequence ()
		{
			yield return CommandUtil.Execute (new ZenSerialSequenceCommand (sequence, context));

			// Fire Dedicate Lanterns event!
			bool playerWasInSequence = false;
			var data = Finder.FindOrThrow<ZenMatchData> ();
			// Stays null until a moved lantern carries a type; the last move with a type wins.
			DedicationTypes? dedicationType = null;
			var wildLanternsUsed = 0;
			foreach (var command in sequence)
			{
				var entityCommand = command as EntityMovedCommand;

				if(entityCommand != null)
				{
					if (entityCommand.Destination.Parent.EntityID == data.Entities.Player1.Player.EntityID)
					{
						playerWasInSequence = true;
					}

					// The wild pile may be absent from the playmat, so it is checked for null
					// before its ID is read.
					if (data.Entities.PlaymatLanternsWild != null && entityCommand.DestinationID == data.Entities.PlaymatLanternsWild.EntityID)
					{
						wildLanternsUsed++;
					}
						
					var type = entityCommand.Entity.GetAttribute<DedicationTypes?> (ZenAttributes.DedicationType).Value;

					if(type != null)
						dedicationType = type;
				}
			}
				
			// Fire Wild Lanterns for Last Dedication, the player's own.
			if(wildLanternsUsed > 0 && playerWasInSequence)
				new UsedWildLanternsForDedicationEvent (wildLanternsUsed).Fire ();

			// Fire Lantern for Dedication for Player!
			if (dedicationType != null && playerWasInSequence)
			{
				if (playerWasInSequence)
				{
					// Tells the event whether player one placed a tile this turn.
					var focusTileOnLastPlacement = data.Entities.Player1.Player.GetOne<PlayerData>().PlacedTileThisTurn;
					new DedicateLanternsEvent(dedicationType.GetValueOrDefault(), focusTileOnLastPlacement).Fire ();
				}
				else
					new OpponentDedicateLanternsEvent(dedicationType.GetValueOrDefault()).Fire ();
			}

			var provider = Finder.FindOrThrow<AnchorProvider> ();
			var animator = provider.DedicationRoot;

			animator.SetBool ("CornerShow", true);
			animator.SetBool ("StandardShow", false);
			animator.SetBool ("EmperorShow", false);
			animator.SetBool ("ChoiceShow", false);
			animator.SetBool ("CloseOnClick", true);

			while (true)
			{
				// Layers 1, 3 and 4 must all show their hidden states at the same time before the
				// animator is turned off.
				if (animator.GetCurrentAnimatorStateInfo (1).IsName ("Choice_Hidden") &&
					animator.GetCurrentAnimatorStateInfo (3).IsName ("Hidden") &&
					animator.GetCurrentAnimatorStateInfo (4).IsName ("Emperor_Hidden"))
				{
					animator.enabled = false;
					break;
				}

				yield return null;
			}
			provider.dedicationShown = false;
			yield break;
		}
	}
}
