/*
 * Sequence that plays a rout effect's move with a dedicated animation. The constructor finds the
 * first RoutEffectCommand and then the first later EntityMovedCommand of the effect's source. That
 * move is kept as PrimaryMove but left in the list. Execution runs commands in order. On reaching
 * PrimaryMove, it registers as a layer 4 render requester and runs the move followed by an
 * animation between its end points. It then unregisters, so the card shows Detailed only during
 * that step.
 */
using hydra.match.abilities.rout.commands;
using cardinal.src.match.sequences;
using cardinal.renderer.configData;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.sequence;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.match.commands.messageCommands;

namespace hydra.match.commands.sequences
{
    public class RoutSequence : CardinalSequence, IRenderRequester
    {
        /// <summary>
        /// Left in the list; executeSequence recognizes it by reference and replaces it with the
        /// animated version.
        /// </summary>
        public readonly EntityMovedCommand PrimaryMove;

        /// <summary>
        /// Set before the animated move runs so UpdateCards can look the card up.
        /// </summary>
        private EntityComponent card;

        public RoutSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
        {
            RoutEffectCommand routEffect = null;

            // Sequence collection replaces unpresented move before routEffect with staggered presented one
            foreach (Command command in sequence)
            {
                if (routEffect == null)
                {
                    routEffect = command as RoutEffectCommand;
                }
                else
                {
                    EntityMovedCommand move = command as EntityMovedCommand;
                    // Only a move after the effect, of the effect's source, qualifies; scanning
                    // stops at the first.
                    if (move != null && move.EntityID == routEffect.Effect.Source)
                    {
                        this.PrimaryMove = move;
                        break;
                    }
                }
            }
            if (routEffect == null) Debug.LogError("RoutEffect not found!");
            if (PrimaryMove == null) Debug.LogError("Primary Move not found!");
        }

        protected override IEnumerator executeSequence()
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                Command command = sequence[i];
                // Every other command runs unchanged, in list order.
                if (command != PrimaryMove)
                {
                    while (command.MoveNext()) yield return command.Current;
                    continue;
                }

                RendererManager renderManager = Finder.FindOrThrow<RendererManager>();
                // Registered only around the primary move, so the Detailed override lasts just
                // while it animates.
                renderManager.Register(this);

                HydraMatchData match = DataProvider.Get<HydraMatchData>();
                MoveAnimations anims = MoveAnimations.Find();

                MatchCurves.EndPoint? start;
                MatchCurves.EndPoint? end;

                anims.GetEndPoints(PrimaryMove, out start, out end);

                card = match.Entities.All[PrimaryMove.EntityID];
                // The move is chained with an animation from start to end on GameplayAnimation;
                // both end points must be non-null for .Value.
                command = PrimaryMove.Then(anims.GetAnim(card, start.Value, end.Value, MatchCardLayer.GameplayAnimation)).AsCommand();
                foreach (var step in command) yield return step;

                renderManager.Unregister(this);
            }
        }

        void IRenderRequester.UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            VisibilityConfiguration card;
            // TryGetValue skips the update when the card is not among those passed in.
            if (cards.TryGetValue(this.card, out card)) card.GetOne<ModeData>().Mode = ModeData.DisplayMode.Detailed;
        }

        int IRenderRequester.Layer
        {
            get { return 4; }
        }
    }
}
