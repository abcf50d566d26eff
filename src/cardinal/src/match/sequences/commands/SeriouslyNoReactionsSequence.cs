/*
 * Plays a sequence in which each draw sub-sequence is preceded by an immediate move of the drawn
 * card into its owner's surge start pile. All other commands play unchanged and in order.
 */
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;
using solnerex.core.account;
using solnerex.core.commands;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using UnityEngine;

namespace cardinal.src.match.sequences.commands
{
	public class SeriouslyNoReactionsSequence : CardinalSequence
	{
		[SequenceCommandConstructor("SeriouslyNoProphecies")]
		public SeriouslyNoReactionsSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
			
		}

		protected override IEnumerator executeSequence()
		{
			HydraMatchData match = DataProvider.Get<HydraMatchData>();
			for (int i = 0; i < this.sequence.Count; ++i)
			{
				var command = this.sequence[i];
				
				DrawSequence draw = command as DrawSequence;
				if (draw != null)
				{
					EntityMovedCommand move = draw.Move;
					// Ownership comes from the card's current parent, read before the draw runs.
					EntityComponent oldParent = match.Entities.All[move.EntityID].Parent;
					// A parent owned by anyone other than player 1 selects player 2's surge start
					// pile.
					bool isPlayer1 = oldParent.OwningPlayerID == match.Player1AccountID;
					EntityID ownedSurgePileID = isPlayer1 ? match.Entities.Player1.SurgeStartPile.EntityID : match.Entities.Player2.SurgeStartPile.EntityID;
					var snapToSurge = new EntityMovedCommand(move.EntityID, ownedSurgePileID);
					// The snap move is stepped to completion first, so the card sits in the surge
					// pile when the draw command runs.
					while (snapToSurge.MoveNext() == true)
					{
						yield return snapToSurge.Current;
					}
				}
				
				while (command.MoveNext())
				{
					yield return command.Current;
				}
			}
		}
	}
}
