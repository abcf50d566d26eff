/*
 * Plays the cards drawn after a mulligan, or a skipped mulligan. A first scan collects the moved
 * cards and the receiving player, and stops at the first SkipMulligan effect. A skipped mulligan
 * plays the prompt outro and runs the commands with no draw animation. Otherwise, card positions
 * are sampled before the commands run, the commands run, and a staggered move animates from those
 * sampled positions using Player1's or the opponent's curve, stagger and sounds. In both cases
 * Player1's mulligan mode ends afterwards.
 */
using solnerex.core.match.commands;
using UnityEngine;
using System.Collections;
using solnerex.core.match;
using solnerex.core.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using solnerex.core.attributes;
using solnerex.core.ids;
using solnerex.core.account;
using System.Collections.Generic;
using Vectrosity;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.rendererManagement;
using solnerex.core.data.providers;
using solnerex.core.data.composition;
using cardinal.src.match.animations;
using cardinal.src.match.sequences;
using hydra.match.effects;

namespace hydra.match.commands.sequences {
    public class PostMulliganDrawSequence : CardinalSequence {
		[SequenceCommandConstructor("PostMulliganDraw")]
        public PostMulliganDrawSequence(SequenceID id, string name, IList<Command> sequence)
            : base(id, name, sequence) {
		}

		protected override IEnumerator executeSequence() {
            HydraMatchData match = DataProvider.Get<HydraMatchData>();

			List<EntityComponent> cards = new List<EntityComponent>();
			AccountID player = null;

            bool skipped = false;
            foreach (Command command in sequence) {
                var moveCommand = command as EntityMovedCommand;
                if (moveCommand != null) {
                    // Every moved card is collected for the stagger delays. The player comes from
                    // the destination owner of the first move only.
                    cards.Add(match.Entities.All[moveCommand.EntityID]);
                    if (player == null) {
                        player = match.Entities.All[moveCommand.DestinationID].OwningPlayerID;
                    }
                } else {
                    // The effect's PlayerID is looked up as an entity to find the owning account.
                    var skipMull = command as SequenceEffect<SkipMulligan>;
                    if (skipMull != null) {
                        if (player == null) {
                            player = match.Entities.All[skipMull.Effect.PlayerID].OwningPlayerID;
                        }
                        skipped = true;
                        // Cards moved before the skip effect are still in the list, but the
                        // skipped branch does not use them.
                        break;
                    }
                }
            }

            if (skipped) {
                //prompts don't get destroyed, so outro when we skip
                Finder.FindOrThrow<MatchPrompts>().PlayOutro();
                var serial = new ExecuteSerial(sequence);

                while (serial.MoveNext()) {
                    yield return serial.Current;
                }
            } else {
                CardAnimations paths = CardAnimations.Get();

                MulliganConfig mulligan = Finder.FindOrThrow<MulliganConfig>();


                // Positions must be sampled before the moves run. The animation starts from these
                // samples, and they would be lost once the commands move the cards.
                var initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);

                string[] sounds = null;

                AnimationClip curve;

                float stagger;

                // Any player other than Player1, including a null player, uses the opponent's
                // curve, stagger and draw sounds.
                if (player == match.Player1AccountID) {
                    curve = paths.PlayerDeckToMulligan;
                    stagger = mulligan.PlayerRedrawStagger;
                    sounds = new string[] { mulligan.PlayerDeckToMulliganSound };
                } else {
                    curve = paths.OpponentDeckToHand;
                    stagger = mulligan.OpponentRedrawStagger;
                    sounds = mulligan.OpponentPostMulliganDrawSounds;
                }

                // The false flag is passed where the return sequence passes true. Delays are
                // spaced by each card's position in its parent, using the chosen stagger.
                var delays = paths.GetDelaysByPositionInParent(cards, stagger, false);

                var anim = paths.GetStaggeredMove(MatchCardLayer.GameplayAnimation, initial, delays, curve);

                var serial = new ExecuteSerial(sequence);

                while (serial.MoveNext()) {
                    yield return serial.Current;
                }

                // Player1 gets a single sound. The opponent may get several sounds from the config
                // array, all started at the same moment.
                foreach (var sound in sounds) {
                    AudioController.Play(sound);
                }

                // The animation plays only after all commands have finished, and the sequence then
                // waits for it to complete.
                anim.Play();

                while (!anim.Completed) {
                    yield return null;
                }
            }
            
            // Mulligan mode ends only for Player1, after either the skipped or the animated
            // branch.
            if (player == match.Player1AccountID) {
                EndMulliganMode endMulligan = new EndMulliganMode();
                while (endMulligan.MoveNext()) {
                    yield return endMulligan.Current;
                }
            }
		}
	}
}
