/*
 * Builds the sequence for a tile placed on the pond from its first entity move. The owning player
 * is marked as having placed a tile this turn. Otherwise the tile flies along a curve from its
 * endpoint to the destination's, with secondary ripples after. If the player had already dropped
 * that very tile in the pond, the drag state is released and the move is shown without animation.
 * For player 1 it then fires TilePlayedWithoutRotating when the tile's orientation equals the
 * player's ReverseOrientation.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using zen.data;
using zen.match;
using zen.src.challenges.events;
using zen.src.match.animations.commands;
using zen.src.match.data;
using zen.src.match.monobehaviours;
using zen.src.match.sequences.zenCommands;
using zen.src.prefabs;
using zen.src.zen.match.pile;

namespace zen.src.match.sequences.commands {
	public class PlacePondTileSequence : ZenSimpleSequence {
        [SequenceCommandConstructor("PlacePondTile")]
        public PlacePondTileSequence(SequenceID id, string name, IList<Command> sequence)
            : base(id, name, sequence) { }

        /// <summary>
        /// Takes the dropped tile's override back to zero quarter turns, so only its own
        /// orientation shows, and clears the drag's dropped tile.
        /// </summary>
        private IEnumerator releaseClickAndDrag() {
            var clicker = Finder.FindOrThrow<ZenClickAndDrag>();
            if ( clicker.dropped != null ) {
                clicker.dropped.GetOne<OrientationOverrideData>().Reset();
                clicker.dropped = null;
            }
            yield break;
        }

		protected override SequenceBuilder build(SequenceBuilder sequence) {
			var move = sequence.First<EntityMovedCommand>();
			sequence.Prepend(new AtomicAction(() => { move.Entity.Parent.Parent.GetOne<PlayerData>().PlacedTileThisTurn = true; }));
			// A tile the player dropped is already where it lands, so it is not flown there again.
			if(move.Entity != Finder.FindOrThrow<PondArea>().LastDropped) {
				sequence.WrapEverything(everything => new RunCommandsInCurve(move.Entity, context
					.WithStart(ZenEndPoints.EndPointFor(move.Entity))
					.WithEnd(ZenEndPoints.EndPointFor(move.Destination)), everything));
				sequence.Append(new PlaySecondaryRipples(move.Entity));
			} else {
				sequence.Prepend(releaseClickAndDrag());
				sequence.WrapEverything(everything => new RunCommandsInStationaryRequester(move.Entity,
					context.WithFlavor(ZenKabbageFlavors.DontAnimate), everything));
				
				
				// Cleared at the end, so a later move of the same tile is not taken for a drop.
				sequence.Append(new AtomicAction(()=> {
					Finder.FindOrThrow<PondArea>().LastDropped = null;
				}));
			}
			if(move.Entity.Parent.Parent.EntityID == Finder.FindOrThrow<ZenMatchData>().Entities.Player1.Player.EntityID) {
				// ReverseOrientation and the tile's orientation are read when this action runs,
				// not when the sequence is built.
				sequence.Append(new AtomicAction(() => {
					int reverse = Finder.FindOrThrow<ZenMatchData>().Entities.Player1.Player.GetOne<PlayerData>().ReverseOrientation;
					if(move.Entity.GetOne<WaterTileData>().Orientation == reverse) {
						new TilePlayedWithoutRotating().Fire();
					}
				}));
			}
			return sequence;
		}
	}
}
