/*
 * Present sequence that splits its commands into five phases. The split points are the first
 * entity-introduced command and the first attributes-reset command after it. On execution it runs
 * the steps before the intro, then animates the introduced card from its parent's pile to the
 * controlling player's right present area while the intro runs. It holds the card there for a
 * computed time, then animates it back to the pile while the reset and the remaining steps run. A
 * sequence missing either marker is flagged empty and runs every command in order with no
 * animation.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.animations.commands;
using cardinal.src.match.sequences;
using cardinal.src.prefabs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using hydra.attributes;
using UnityEngine;

namespace hydra.match.commands.sequences
{
    public class PresentSequence : CardinalSequence
    {
        private readonly Command beforePresent;
        private readonly Command duringPresent;
        private readonly Command beforeUnpresent;
        private readonly Command duringUnpresent;
        private readonly Command afterUnpresent;
        private readonly EntityID entityID;
        /// <summary>
        /// True when either marker command is missing. The phase fields are then ignored during
        /// execution.
        /// </summary>
        private readonly bool empty;

        [SequenceCommandConstructor ("Present")]
        public PresentSequence (SequenceID id, string name, IList<Command> sequence) : base (id, name, sequence)
        {
            beforePresent = null;
            duringPresent = null;
            beforeUnpresent = null;
            duringUnpresent = null;
            afterUnpresent = null;
            bool gotIntro = false;
            bool gotUnpresent = false;

            var steps = new List<IEnumerator> ();
            // Commands are gathered until a marker is found, and the marker becomes its own phase.
            // For example, A, Intro, B, Reset, C groups A before the present, Intro during it, B
            // before the unpresent, Reset during it, and C after. Only the first marker of each
            // kind splits the list, so a second intro before the reset is grouped with B.
            foreach (Command command in sequence) {
                if (!gotIntro) {
                    if (command is EntityIntroducedCommand) {
                        gotIntro = true;
                        entityID = (command as EntityIntroducedCommand).EntityID;
                        beforePresent = new ExecuteSerial (steps);
                        duringPresent = command;
                        steps.Clear ();
                    } else {
                        steps.Add (command);
                    }
                } else if (!gotUnpresent) {
                    if (command is AttributesResetCommand) {
                        gotUnpresent = true;
                        beforeUnpresent = new ExecuteSerial (steps);
                        duringUnpresent = command;
                        steps.Clear ();
                    } else {
                        steps.Add (command);
                    }
                } else {
                    steps.Add (command);
                }
            }
            // Everything after the reset goes here. When a marker is missing, the leftover
            // commands land here too, but empty stops them being used this way.
            afterUnpresent = new ExecuteSerial (steps);

            // A missing intro and a missing reset both lead to the plain serial run. A lone intro
            // does not trigger the present animation.
            if (!gotIntro) {
                empty = true;
            } else if (!gotUnpresent) {
                empty = true;
            } else {
                empty = false;
            }
        }

        /// <summary>
        /// The area and the endpoint are chosen as a pair, so the animation's destination and the
        /// area that holds the card belong to the same player.
        /// </summary>
        private void getPresentArea (EntityComponent entity, HydraMatchData match, out MatchCurves.EndPoint point, out CardPresentArea area)
        {
            // The controlling player's right present area and endpoint.
            if (entity.GetOne<ControllingPlayerData> ().ControlledByPlayer1) {
                area = match.Player1PresentRight;
                point = MatchCurves.EndPoint.Player1PresentRight;
            } else {
                area = match.Player2PresentRight;
                point = MatchCurves.EndPoint.Player2PresentRight;
            }
        }
        
        /// <summary>
        /// Adds the Present sequence tag on top of the base configuration. This context is passed
        /// to both move animations.
        /// </summary>
        protected override KabbageContext configureContext(KabbageContext context)
        {
            return base.configureContext(context).WithSequence(SequenceTags.Present);
        }

        protected override IEnumerator executeSequence ()
        {
            if (empty) {
                // Enumerating each command directly and yielding its steps runs the list in its
                // original order, with no present or unpresent phases.
                foreach (Command command in sequence) {
                    foreach (var step in command) {
                        yield return step;
                    }
                }
                yield break;
            }

            var match = Finder.FindOrThrow<HydraMatchData> ();
            var anims = Finder.FindOrThrow<MoveAnimations> ();
            var entity = match.Entities [entityID];

            foreach (var step in beforePresent) {
                yield return step;
            }

            // The card starts from its parent's endpoint and returns to that same endpoint after
            // the hold.
            MatchCurves.EndPoint pile = anims.GetEndPoint (entity.Parent.EntityID).Value;
            MatchCurves.EndPoint presentEndPoint;
            CardPresentArea presentArea;
            // The controlling player is read from the parent entity, not from the card itself.
            getPresentArea (entity.Parent, match, out presentEndPoint, out presentArea);

            // The intro command and placing the card in the present area run, then the card flies
            // from its pile to the present area, followed by the steps before unpresenting.
            var present = new KabbageAnimateMove(duringPresent
                .Then( presentCard (presentArea, entity))
                .AsCommand(), context, entityID, pile, presentEndPoint, true)
            .Then( beforeUnpresent)
            .AsCommand();
                
            foreach (var step in present) {
                yield return step;
            }

            // The hold between the two moves. Its length comes from AnimationUtil for this entity.
            float waitTime = AnimationUtil.GetPresentDuration (entity, true);
            yield return new WaitForSeconds (waitTime);

            // Mirror of the present move. Clearing the area runs as the move's inner command, the
            // card flies from the present endpoint back to the pile, and then the reset marker and
            // the trailing steps run.
            var unpresent = new KabbageAnimateMove(unpresentCard (presentArea).AsCommand(),
                    context, entityID, presentEndPoint, pile, true)
                .Then( duringUnpresent)
                .Then( afterUnpresent)
                .AsCommand();
            
            foreach (var step in unpresent) {
                yield return step;
            }
        }

        /// <summary>
        /// Both helpers are single-step iterators, so an area change can be chained as a command.
        /// As C# iterators, their assignment runs only when they are first advanced.
        /// </summary>
        private IEnumerator presentCard (CardPresentArea area, EntityComponent card)
        {
            area.Card = card;
            yield break;
        }

        private IEnumerator unpresentCard (CardPresentArea area)
        {
            area.Card = null;
            yield break;
        }
    }
}
