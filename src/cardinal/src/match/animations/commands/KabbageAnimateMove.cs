/*
 * Runs an inner command, then plays move animations for a card and for any secondary entities at
 * the same time. Given start and end points take precedence over lookups of the card's parent and
 * the destination. Secondary moves are gathered unless ignoreSecondaries is set, and a prefab is
 * picked for each move from the KabbageFarm. Each move gets a RenderAnimator seeded with the cards
 * on the gameplay animation layer. All the animators run in parallel after the inner command
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.prefabs;
using solnerex.core;
using solnerex.core.animation;
using solnerex.core.animation.paths;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using Vectrosity;

namespace cardinal.src.match.animations.commands
{
    public class KabbageAnimateMove : Command
    {
        readonly Command innerCommand;
        readonly KabbageContext context;
        readonly EntityID entity;
        readonly EntityID destination;
        MatchCurves.EndPoint? startPoint;
        MatchCurves.EndPoint? endPoint;
        bool ignoreSecondaries;
        public KabbageAnimateMove(Command innerCommand, KabbageContext context, EntityID entity, EntityID destination)
        {
            this.innerCommand = innerCommand;
            this.context = context;
            this.entity = entity;
            this.destination = destination;
        }
        /// <summary>
        /// Destination is null here, so GetSecondaries and any end-point lookup for the destination
        /// receive null.
        /// </summary>
        public KabbageAnimateMove(Command innerCommand, KabbageContext context, EntityID entity, MatchCurves.EndPoint? startPoint, MatchCurves.EndPoint? endPoint, bool ignoreSecondaries = false)
            : this(innerCommand, context, entity, null)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.ignoreSecondaries = ignoreSecondaries;
        }

        public KabbageAnimateMove(EntityMovedCommand move, KabbageContext context)
            : this(move, context, move.EntityID, move.DestinationID) { }

        protected override IEnumerator execute()
        {
            var match = Finder.FindOrThrow<HydraMatchData>();
            var card = match.Entities.All[entity];
            var kabbages = Finder.FindOrThrow<KabbageFarm>();
            var endPointsData = MoveAnimations.Find();

            // Keyed by entity. The main card is written last, so it replaces any secondary entry
            // for the same card.
            var moves = new Dictionary<DataComposition, KabbageContext>();
            if (!ignoreSecondaries)
                KabbageAnimations.GetSecondaries(context, card, destination, match.Entities, endPointsData, moves);

            // Only missing points are looked up. The results are stored back into the fields, so a
            // later execute reuses them.
            if (!startPoint.HasValue)
                startPoint = endPointsData.GetEndPoint(card.Parent.EntityID);
            if (!endPoint.HasValue)
                endPoint = endPointsData.GetEndPoint(destination);

            // If either point can't be resolved, the main card gets no animation, but secondaries
            // and the inner command still run.
            if (startPoint.HasValue && endPoint.HasValue)
                moves[card] = context.WithStart(startPoint.Value).WithEnd(endPoint.Value);

            // One snapshot taken before the inner command runs, shared by every animator.
            var initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
            var animations = new List<Command>();
            foreach (var entry in moves)
            {
                var prefab = kabbages.GetPrefab(entry.Value);
                // A move with no matching prefab is logged and skipped.
                if (prefab == null)
                {
                    Debug.Log("WTF NULL");
                    continue;
                }
                var animator = GameObjectUtil.Instantiate(prefab).GetComponent<RenderAnimator>();
                animator.Initialize(initial, new DataComposition[] { entry.Key });
                animations.Add(new RunRenderAnimator(animator));
            }

            // Then yields all of the inner command's steps first, then the parallel group's steps.
            foreach (var step in innerCommand.Then(new ExecuteParallel(animations)).AsCommand())
                yield return step;
        }
    }
}
