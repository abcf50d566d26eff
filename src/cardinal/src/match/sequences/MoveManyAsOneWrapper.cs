/*
 * Runs a sequence that contains a grand ball effect. The cards of each dancing pile fly from the
 * pile's end point to the present screen center, alongside the effect itself. The remaining
 * commands play next, and then the cards fly back. Lane-move sequences inside it run without their
 * own animation. The sequence stays registered with the renderer manager for the whole run. Cards
 * are added to presentedCards by the outbound moves' actions and removed by the return moves'
 * actions. While a card is listed, UpdateCards pins its visual to the present area at a tiny
 * scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using cardinal.src.match.animations.commands;
using cardinal.src.match.sequences;
using cardinal.src.prefabs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra.match;
namespace cardinal.src.match.sequences
{
    public class MoveManyAsOneWrapper : CardinalSequence, IRenderRequester
    {
        private const float AnimationDelay = 0.25f;

        /// <summary>
        /// Resolved once, when the sequence object is constructed.
        /// </summary>
        private readonly CardPresentArea presentArea = HydraMatchData.Find().PresentScreenCenter;
        private List<EntityComponent> presentedCards = new List<EntityComponent>();

        [SequenceCommandConstructor("MoveManyAsOneWrapper")]
        public MoveManyAsOneWrapper(
            SequenceID id, 
            string name, 
            IList<Command> sequence)
            : base(id, name, sequence)
        {
        }

        protected override KabbageContext configureContext(KabbageContext context)
        {
            // Tags the context as a Present sequence on top of the base configuration.
            return base.configureContext(context).WithSequence(SequenceTags.Present);
        }

        protected override IEnumerator executeSequence()
        {
            HydraEntities entities = HydraEntities.Find();
            MoveAnimations endPointsData = MoveAnimations.Find();

            RendererManager rendererManager = Finder.FindOrThrow<RendererManager>();
            rendererManager.Register(this);

            // LINQ First throws when the sequence holds no GrandBallEffectCommand.
            GrandBallEffectCommand grandBallEffect = sequence.First(x => x is GrandBallEffectCommand) as GrandBallEffectCommand;

            List<Command> movesToCenter = new List<Command>();

            // Prevent from actually showing the cards moving to their lane, we need to be sure the present group has completed first
            foreach (MoveToOtherLaneSequence x in sequence.Select(x => x as MoveToOtherLaneSequence))
            {
                // The Select cast yields null for every command that is not a
                // MoveToOtherLaneSequence.
                if (x != null)
                {
                    x.IgnoreAnimation();
                }
            }

            // Pile IDs not found among all entities are skipped silently.
            foreach (EntityID id in grandBallEffect.Effect.DancingPiles)
            {
                EntityComponent entity;
                if (entities.All.TryGetValue(id, out entity))
                {
                    IVersionedList < EntityComponent > collection = entity.Children;

                    // Only card children are moved; other child entities stay where they are.
                    IList<EntityComponent> children = collection.Where(hydra.match.EntityUtil.IsCard).ToList();

                    IList<float> startDelays = GetDelays(children.Count());

                    for (int i = 0; i < children.Count(); i++)
                    {
                        EntityComponent card = children[i];

                        // Each move has a shuffled start delay and preserves the base. It carries
                        // an action that adds the card to presentedCards.
                        movesToCenter.Add(new KabbageAnimateMove(
                            new AtomicAction(() => { presentedCards.Add(card); }),
                            context, card.EntityID,
                            endPointsData.GetEndPoint(id),
                            MatchCurves.EndPoint.PresentSceenCenter,
                            preserveBase: true
                        ).DelayFor(startDelays[i]));
                    }
                }
            }

            // The effect runs in parallel with the outbound moves, not after them.
            movesToCenter.Add(grandBallEffect);

            yield return new ExecuteParallel(movesToCenter);
            // Everything except the effect, including the lane moves, runs only after the outbound
            // moves and the effect finish.
            yield return new ExecuteParallel(sequence.Where(command => command != grandBallEffect));

            List<Command> movesToLanes = new List<Command>();
            // Pile children are read again here, so the return trip uses the piles' contents after
            // the middle commands ran.
            foreach (EntityID id in grandBallEffect.Effect.DancingPiles)
            {
                EntityComponent entity;
                if (entities.All.TryGetValue(id, out entity))
                {
                    IVersionedList<EntityComponent> collection = entity.Children;
                    IList<EntityComponent> children = collection.Where(hydra.match.EntityUtil.IsCard).ToList();

                    IList<float> startDelays = GetDelays(children.Count());

                    for (int i = 0; i < children.Count(); i++)
                    {
                        EntityComponent card = children[i];

                        // Mirrors the outbound move with endpoints swapped; its action removes the
                        // card from presentedCards.
                        movesToLanes.Add(new KabbageAnimateMove(
                            new AtomicAction(() => { presentedCards.Remove(card); }),
                            context, card.EntityID, 
                            MatchCurves.EndPoint.PresentSceenCenter, 
                            endPointsData.GetEndPoint(id),
                            preserveBase: true
                        ).DelayFor(startDelays[i]));
                    }
                }
            }

            yield return new ExecuteParallel(movesToLanes);
            // Unregistering happens only after the return moves finish.
            rendererManager.Unregister(this);
        }

        /// <summary>
        /// Builds evenly spaced delays and shuffles them, so cards leave in random order without
        /// sharing a start time. Example: count 4 gives 0, 0.25, 0.5 and 0.75 seconds in random
        /// order.
        /// </summary>
        private static IList<float> GetDelays(int count)
        {
            List<float> delays = new List<float>(count);

            for (int i = 0; i < count; i++)
            {
                delays.Add(i * AnimationDelay);
            }
            
            ListUtil.Shuffle(delays);
            return delays;
        }

        public void UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            foreach (var card in presentedCards)
            {
                VisibilityConfiguration config;
                if (cards.TryGetValue(card.Composition, out config))
                {
                    // Cards still listed here are placed on the present area at 0.001 scale.
                    config.Transform = new GlobalTransform(presentArea.transform);
                    config.Transform.scale = new Vector3(0.001f, 0.001f, 0.001f);
                }
            }
        }

        public int Layer
        {
            get { return 0; }
        }
    }
}
