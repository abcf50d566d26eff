/*
 * Marks the start of a hand refill. Only on player 0's turn, it adds a step ahead of all other
 * commands that fires RedrawStarted with the size of player 0's hand.
 */
namespace zen.src.match.sequences.lotusCommands
{
	using System.Collections.Generic;

	using JetBrains.Annotations;

	using solnerex.core;
	using solnerex.core.account;
	using solnerex.core.commands;
	using solnerex.core.match.sequence;

	using zen.src.match.sequences.zenCommands;
	using zen.src.zen.match;
	using zen.src.challenges.events;
	using zen.attributes;

	public class RefillHandSequence : ContextSequence
	{
		[SequenceCommandConstructor("RefillHand")]
		public RefillHandSequence(
			SequenceID id, 
			[NotNull] string name, 
			[NotNull] IList<Command> sequence)
			: base(id, name, sequence)
		{
		}

		protected override void build(SequenceBuilder sequence)
		{
			var matchData = 
				Finder
					.FindOrThrow<MatchData>();

			// The turn player is read once at build time, not when the sequence plays.
			var currentTurnPlayer = 
				matchData
					.Entities
					.Playmat
					.GetAttribute<AccountID>(LotusAttributes.CurrentTurnPlayer)
					.Value;
			
			if(currentTurnPlayer == matchData.Entities.Players[0].OwningPlayerID)
			{
				// Because the step is prepended, the hand is counted before any refill command
				// runs; for example, 2 cards left in hand reports 2.
				sequence.Prepend(() =>		
					new RedrawStarted(matchData.Entities.GetPlayerPile(0, "hand").Children.Count).Fire());
			}
		}
	}
}
