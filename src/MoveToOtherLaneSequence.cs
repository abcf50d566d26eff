/*
 * Replays a lane-to-lane move sequence. The constructor finds the effect command and then that
 * effect's source move, which becomes PrimaryMove. When playback reaches that move, it runs the
 * move and then a gameplay-layer animation between its two end points. Any caller that wants the
 * move without an animation must call IgnoreAnimation before playback reaches PrimaryMove.
 */
using solnerex.core.match;
using solnerex.core.match.sequence;
using System.Collections;
using solnerex.core.commands;
using System.Collections.Generic;
using System;
using solnerex.core.match.commands;
using solnerex.core.data;
using cardinal.src.match.animations.commands;
using cardinal.src.match.sequences;
using solnerex.core.data.providers;
using solnerex.core.match.messages;
using solnerex.core.match.commands.messageCommands;

public class MoveToOtherLaneSequence : CardinalSequence {
    private readonly MoveToOtherLaneEffectCommand effect;
    /// <summary>
    /// The first EntityMovedCommand after the effect command whose entity is the effect's source.
    /// It is used to match the command during playback by reference.
    /// </summary>
    public readonly EntityMovedCommand PrimaryMove;
    private bool ignoreAnimation = false;

    [SequenceCommandConstructor("MoveToOtherLaneSequence")]
    public MoveToOtherLaneSequence(SequenceID id, string name, IList<Command> sequence)
        : base(id, name, sequence) {  
        // The `as` cast leaves effect null for every command until a MoveToOtherLaneEffectCommand
        // appears, and the continue skips the move check until then. So a source move is only
        // picked up if it comes after the effect in the list.
        foreach (Command command in sequence) {
            if (effect == null) {
                this.effect = command as MoveToOtherLaneEffectCommand;
                continue;
            }

            // Only the first qualifying move is kept. Later moves of the same entity are played
            // back plainly.
            if (PrimaryMove == null) {
                var moveCommand = command as EntityMovedCommand;
                if (moveCommand != null && moveCommand.EntityID == effect.Effect.Source) {
                    PrimaryMove = moveCommand;
                }
            }
        }

        // The constructor throws if there is no effect command or no source move after it.
        if (PrimaryMove == null) {
            throw new Exception("Move not found.");
        }
    }

    protected override IEnumerator executeSequence() {
        for (int i = 0; i < sequence.Count; i++) {
            var command = sequence[i];

            // Comparing by reference means only the exact command captured in the constructor gets
            // the animation.
            if (command == PrimaryMove && !ignoreAnimation)
            {
                HydraMatchData match = DataProvider.Get<HydraMatchData>();

                MoveAnimations animations = MoveAnimations.Find();

                MatchCurves.EndPoint? startPoint, end;
                animations.GetEndPoints(PrimaryMove, out startPoint, out end);

                Command anim = animations.GetAnim(match.Entities.All[PrimaryMove.EntityID], startPoint.Value, end.Value, MatchCardLayer.GameplayAnimation);

                // ExecuteSerial runs the move before the animation, so the entity's new parent
                // already exists when the curve starts.
                command = new ExecuteSerial(command, anim);
            }

            while (command.MoveNext()) {
                yield return command.Current;
            }
        }
    }

    /// <summary>
    /// Only affects commands not yet reached. Calling this after playback has passed PrimaryMove
    /// changes nothing.
    /// </summary>
    public void IgnoreAnimation() {
        ignoreAnimation = true;
    }
}
