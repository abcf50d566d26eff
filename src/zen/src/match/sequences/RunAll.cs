/*
 * Holds two commands. RunAll runs a list of commands strictly in order, fully enumerating each
 * before starting the next. PondTilePayoutSequence looks at its child commands without running
 * them. It counts repeated lantern colours and wild lanterns carried by EntityMovedCommand
 * children, then yields token and gift effect commands for the context owner's parent.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using UnityEngine;
using zen.data;
using zen.enums;
using zen.match;
using zen.src.challenges.events;
using zen.src.match.animations.commands;
using zen.src.match.data;
using zen.src.match.effects.zenEffects.effectMessages;
using zen.src.match.monobehaviours;
using zen.src.match.sequences.zenCommands;
using zen.src.prefabs;
using zen.src.zen.match.pile;

namespace zen.src.match.sequences {
	public class RunAll : Command {
		IEnumerable<Command> sequence;

		public RunAll(IEnumerable<Command> sequence) {
			this.sequence = sequence;
		}


		/// <summary>
		/// Yields null once per step of each child, so values the children yield are not passed on
		/// to the caller.
		/// </summary>
		protected override IEnumerator execute() {
			foreach ( var command in sequence ) {
				foreach ( var i in command.enumerate() ) {
					yield return null;
				}
			}
		}
	}
}

namespace zen.src.match.sequences.commands {
	/// <summary>
	/// Registered under the sequence name "PondTilePayout" through the constructor attribute.
	/// </summary>
	public class PondTilePayoutSequence : cardinal.src.match.sequences.ZenSequence {
        [SequenceCommandConstructor("PondTilePayout")]
        public PondTilePayoutSequence(SequenceID id, string name, IList<Command> sequence)
            : base(id, name, sequence) { }

        protected override IEnumerator executeSequence() {
            var matchData = Finder.FindOrThrow<ZenMatchData>();
            var tile = context.EntityComponent;

            var produced = new List<Coroutine>();
            var produced2 = new List<Coroutine>();
            var produced3 = new List<Coroutine>();

            // Every colour starts at 0 so the increment below never hits a missing key for these
            // seven colours.
            var colors = new Dictionary<Colors, int> {
                {Colors.WHITE, 0},
                {Colors.BLUE, 0},
                {Colors.RED, 0},
                {Colors.GREEN, 0},
                {Colors.BLACK, 0},
                {Colors.ORANGE, 0},
                {Colors.PURPLE, 0},
            };

            var tokens = 0;
            var gifts = 0;

            var enumerator = sequence.GetEnumerator();
            try {
                // Children are only inspected here, never executed.
                while ( enumerator.MoveNext() ) {
                    var child = enumerator.Current;

                    if ( child is EntityMovedCommand ) {
                        var move = (EntityMovedCommand) child;
                        foreach ( var ent in move.Entity ) {
                            if ( ent.GetData<LanternData>() != null ) {
                                var color = ent.GetData<LanternData>().Color;
                                colors[color]++;

                                // Only repeats earn tokens: three red lanterns count 1, 2, 3 and
                                // give 2 tokens, while one white and one blue give none. Counts
                                // carry across separate move commands.
                                if ( colors[color] > 1 ) {
                                    tokens++;
                                }
                            }

                            // Counted independently of LanternData, so an entity with both lantern
                            // data and the wild tag adds to both tallies.
                            if ( ent.HasTag(ZenTags.LanternWild) ) {
                                gifts++;
                            }
                        }
                    }
                }

                // Effects are yielded only for positive counts, tokens before gifts.
                if ( tokens > 0 ) {
                    yield return new GainTokenEffectCommand(context.Owner.Parent, tile, tokens);
                }
                if ( gifts > 0 ) {
                    yield return new GainGiftEffectCommand(context.Owner.Parent, tile, gifts);
                }
            } finally {
                enumerator.Dispose();
            }

            foreach ( var a in produced ) {
                yield return a;
            }
            foreach ( var a in produced2 ) {
                yield return a;
            }
            foreach ( var a in produced3 ) {
                yield return a;
            }
        }
	}
}
