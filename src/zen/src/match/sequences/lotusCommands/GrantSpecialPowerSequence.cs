/*
 * Builds the playback when a special power entity is moved. A SpecialPowerEarned event is
 * prepended for the local player, and a score power adds delayed score ticks. The first move is
 * animated with grouped curves, while each move gets a half-second lead-in wait and is wrapped so
 * it does not animate on its own.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using zen.src.challenges.events;
using zen.src.match.animations.commands;
using zen.src.match.monobehaviours.renderers.dialogs;
using zen.src.match.sequences.zenCommands;
using zen.src.zen.match;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using solnerex.core.prefabs.implementations;
using solnerex.core.prefabs.implementations.byflavor;
using zen.match;
using zen.attributes;
using solnerex.core.util;
using zen.enums;
using zen.src.match.commands;
using zen.data;

namespace zen.src.match.sequences.lotusCommands
{
	public class GrantSpecialPowerSequence : ContextSequence
	{
		[SequenceCommandConstructor("GrantSpecialPower")]
		public GrantSpecialPowerSequence(SequenceID id, string name, IList<Command> sequence)
			: base(id, name, sequence) {}

		protected override void build(SequenceBuilder sequence)
		{
			var matchData = Finder.FindOrThrow<MatchData>();
			
			var specialPower = sequence.First<EntityMovedCommand>().Entity;
			if (specialPower.OwningPlayerID == matchData.Entities.Players[0].OwningPlayerID) {
				sequence.Prepend(() => {
					new SpecialPowerEarned(specialPower.GetAttribute(LotusAttributes.SpecialPowerType).Value.Value).Fire();
				});
			}
			
			//handle score special power
			
			if (specialPower.GetAttribute (LotusAttributes.SpecialPowerType).Value.Value == SpecialPowerTypes.SCORE) {
				// Each pass inserts a 0.1 s wait plus one point right after the first
				// AttributeModifiedCommand, so five passes add 5 points over about 0.5 s. The
				// entity whose attribute changed is the one whose PlayerData receives the score.
				for (int i = 0; i < 5; i++) {
					sequence.AddAfterFirst <AttributeModifiedCommand> (_ => new Wait (0.1f).Then (() => Finder.FindOrThrow<MatchData>().Entities [_.EntityID].GetOne <PlayerData> ().AddScore (1)));
				}
			}
			
			sequence.WrapFirst<EntityMovedCommand>(move=>new RunCommandsWithGroupedCurves(new[]{move}, context, false));
			
			sequence.AddBeforeAll<EntityMovedCommand>(a => new Wait(0.5f));
			
			sequence.WrapAll<EntityMovedCommand>(a=>new DontAnimate(a));
		}
	}
}
