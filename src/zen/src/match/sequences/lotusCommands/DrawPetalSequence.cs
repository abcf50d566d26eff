/*
 * Builds the playback of a petal draw. When the local player (Players[0]) holds the turn, a
 * YouDrewPetal event is fired ahead of each move. Every command then runs as one grouped-curve
 * animation, followed by a half-second pause.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using zen.src.challenges.events;
using zen.src.match.animations.commands;
using zen.src.match.sequences.zenCommands;
using zen.src.zen.match.pile;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using zen.attributes;
using zen.data;
using zen.match;
using solnerex.core.match;
using zen.src.zen.match;

namespace zen.src.match.sequences.lotusCommands
{
	public class DrawPetalSequence : ContextSequence
	{
		[SequenceCommandConstructor("DrawPetal")]
		public DrawPetalSequence(SequenceID id, string name, IList<Command> sequence)
			: base(id, name, sequence) {}
		protected override void build(SequenceBuilder sequence)
		{
			var matchData = Finder.FindOrThrow<MatchData>();
			var currentPlayer=matchData.Entities.Playmat.GetAttribute(LotusAttributes.CurrentTurnPlayer).Value;
			// The event flags are computed when each action runs, just before its move, so Parent
			// is still the source pile. Children.Count == 1 means the drawn petal is that pile's
			// last one. For a wildflower pile, that flag also needs the wildflower_deck pile to be
			// empty.
			if (currentPlayer == matchData.Entities.Players[0].OwningPlayerID)
				sequence.AddBeforeAll<EntityMovedCommand>(move=>
					new AtomicAction(
						()=>new YouDrewPetal(
							move.Entity.Parent.GetAttribute(LotusAttributes.Name).Value.ID.StartsWith("wildflower"),
							move.Entity.GetAttribute(LotusAttributes.NumberOfGuardians).Value.Value==0,
							move.Entity.Parent.Children.Count == 1 && (!move.Entity.Parent.GetAttribute(LotusAttributes.Name).Value.ID.StartsWith("wildflower") || Finder.FindOrThrow<MatchData>().Entities.GetPlaymatPile("wildflower_deck").Children.Count == 0)
							).Fire()
					));
			sequence.WrapEverything(everything=>
				new AtomicAction(()=>
					new RunCommandsWithGroupedCurves(everything, context, true).Execute()
				)
			);
			sequence.Append(new Wait(0.5f)); // slightly longer buffer to allow for interaction
		}
	}
}
