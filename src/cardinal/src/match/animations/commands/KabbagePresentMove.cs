/*
 * Moves a played card into a present area, holds it there, then moves it on to its destination
 * before running a follow-up command. Both legs look up prefabs with the context tagged with the
 * Present sequence. The first leg is waited on through its Unblock and Destroyed signals. The
 * second leg is handed to KabbageAnimateMove, whose inner command clears the present area and then
 * runs postCommand. Presenting stays true from construction until Unblock or the end of execution.
 * If an end point or prefab is missing, postCommand is run directly so its work still happens.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.audio.commands;
using cardinal.src.prefabs;
using solnerex.core;
using solnerex.core.animation;
using solnerex.core.animation.paths;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.prefabs;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using Vectrosity;
using Color = UnityEngine.Color;
using GameObject = UnityEngine.GameObject;

namespace cardinal.src.match.animations.commands
{
    public class KabbagePresentMove : Command
    {
        KabbageContext context;
        readonly CardPresentArea presentArea;
        readonly EntityID playedCardID;
        readonly EntityID destinationID;
        readonly Command postCommand;
        public KabbagePresentMove(CardPresentArea presentArea, Command postCommand, KabbageContext startingContext, EntityID playedCardID, EntityID destinationID)
        {
            this.presentArea = presentArea;
            // The sequence tag is applied once, here, and both legs use it.
            this.context = startingContext.WithSequence(SequenceTags.Present);
            this.playedCardID = playedCardID;
            this.destinationID = destinationID;
            this.postCommand = postCommand;
            Presenting = true;
        }

        public bool Presenting { get; private set; }

        protected override IEnumerator execute()
        {
            var kabbages = Finder.FindOrThrow<KabbageFarm>();
            var matchData = HydraMatchData.Find();
            var moveAnims = MoveAnimations.Find();
            var card = matchData.Entities[playedCardID];
            var presentEndPoint = moveAnims.GetEndPoint(presentArea);
            var currentParent = moveAnims.GetEndPoint(card.Parent.EntityID);

            // Both the card's current parent and the present area must resolve to end points, or
            // neither leg runs.
            bool failed = !currentParent.HasValue || !presentEndPoint.HasValue;
            if (!failed)
            {
                var moveToPresentPrefab = kabbages.GetPrefab(context.WithStart(currentParent.Value).WithEnd(presentEndPoint.Value));
                if (moveToPresentPrefab != null)
                {
                    var initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
                    var moveToPresent = GameObjectUtil.Instantiate(moveToPresentPrefab).GetComponent<RenderAnimator>();
                    moveToPresent.Initialize(initial, new DataComposition[] { card });
                    // Set as the first leg starts, so the present area holds the card during the
                    // move.
                    presentArea.Card = card;

                    // Unblock ends the presenting phase; Destroyed marks the end of the first leg,
                    // and the second leg starts only after it.
                    var waitForUnblock = moveToPresent.GetComponentForced<AnimationSignal>().WaitForSignal("Unblock");
                    var waitForDead = moveToPresent.GetComponentForced<AnimationSignal>().WaitForSignal("Destroyed");
                    yield return waitForUnblock;
                    Presenting = false;
                    yield return waitForDead;

                    initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
                    var destinationEndPoint = moveAnims.GetEndPoint(destinationID);
                    // The second leg runs from the present area to the destination, and needs the
                    // destination's end point to pick a prefab.
                    var moveFromPresentPrefab = destinationEndPoint.HasValue ? kabbages.GetPrefab(context.WithEnd(destinationEndPoint.Value).WithStart(presentEndPoint.Value)) : null;
                    if (moveFromPresentPrefab != null)
                    {
                        // The destination end point is looked up again for the move. Secondaries
                        // are computed because ignoreSecondaries keeps its default.
                        var anim = new KabbageAnimateMove(new AtomicAction(() => presentArea.Card = null).Then(postCommand).AsCommand(), context, playedCardID, presentEndPoint, moveAnims.GetEndPoint(destinationID));
                        while (anim.MoveNext()) yield return anim.Current;
                    }
                    else
                    {
                        // Marks the failure so postCommand runs below.
                        failed = true;
                    }
                }
                else
                {
                    failed = true;
                }
            }
            else
            {
                // Only the unresolved-point case logs; the missing-prefab cases fall through
                // silently.
                Debug.LogErrorFormat("Error in KabbagePresentMove -- Parent has value: {0} - Endpoint has value: {1}", currentParent.HasValue, presentEndPoint.HasValue);
            }

            // Reached on every path, so Presenting is always false once execution ends.
            Presenting = false;
            // On success postCommand already ran inside the second leg, so it runs here only on
            // failure.
            if (failed && postCommand != null)
            {
                var leftoverWork = postCommand;
                while (leftoverWork.MoveNext()) yield return leftoverWork.Current;
            }
        }
    }
}
