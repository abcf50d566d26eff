/*
 * Plays the cards returned to the deck after a mulligan. The moved cards and the receiving player,
 * taken from the first move's destination owner, pick Player1's or the opponent's curve, stagger
 * and return sound from the mulligan config. Card positions are sampled before the commands run,
 * the commands then move the cards, and a staggered animation replays the motion from the sampled
 * positions. The sequence ends only when that animation completes.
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
using cardinal.src.match.sequences;

namespace hydra.match.commands.sequences {
    public class PostMulliganReturnSequence : CardinalSequence {
		[SequenceCommandConstructor("PostMulliganReturn")]
		public PostMulliganReturnSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence) { }

		protected override IEnumerator executeSequence() {
			HydraMatchData match = DataProvider.Get<HydraMatchData>();

			List<EntityComponent> cards = new List<EntityComponent>();
			AccountID player = null;

			foreach (Command command in sequence) {
				EntityMovedCommand moveCommand = command as EntityMovedCommand;
				if (moveCommand != null) {
					// Every moved card is collected for the delays. Non-move commands still run in
					// the serial step but add no card.
					cards.Add(match.Entities.All[moveCommand.EntityID]);
					if (player == null) {
						player = match.Entities.All[moveCommand.DestinationID].OwningPlayerID;
					}
				} 
			}

			CardAnimations paths = CardAnimations.Get();

			MulliganConfig mulligan = Finder.FindOrThrow<MulliganConfig>();

			// Sampled before ExecuteSerial runs, so the animation starts from where the cards were
			// before the return.
			var initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
            string soundKey = null;
			AnimationClip curve;
			float stagger;
			// A null player, such as a sequence with no moves, falls to the opponent branch.
			if (player == match.Player1AccountID) {
				curve = paths.PlayerMulliganToDeck;
				stagger = mulligan.PlayerReturnStagger;
                soundKey = mulligan.PlayerMulliganReturnSound;
			} else {
				curve = paths.OpponentHandToDeck;
				stagger = mulligan.OpponentReturnStagger;
                soundKey = mulligan.OpponentMulliganReturnSound;
			}

			// The true flag is passed where the draw sequence passes false. Delays are spaced by
			// each card's position in its parent.
			var delays = paths.GetDelaysByPositionInParent(cards, stagger, true);

			var anim = paths.GetStaggeredMove(MatchCardLayer.GameplayAnimation, initial, delays, curve);

			var serial = new ExecuteSerial(sequence);

			while (serial.MoveNext()) {
				yield return serial.Current;
			}

            // The return sound starts after the commands finish, at the same time as the
            // animation.
            AudioController.Play(soundKey);

			anim.Play();

			while (!anim.Completed) {
				yield return null;
			}
		}
	}
}
