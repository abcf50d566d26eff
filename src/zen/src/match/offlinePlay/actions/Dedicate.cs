/*
 * Dedicates ponds for the active player. CalculateDedications supplies per-pond placement counts
 * and the leading players, from which a TIE, SELF or OTHER type is chosen.
 * PlayerState.SelectDedications decides whether the dedication happens. If it does, each pond's
 * parent tile is marked Dedicated, the pond is moved with a Winner attribute and logged, and score
 * is awarded. Every action is collected first and yielded only after all scores are awarded.
 */
using solnerex.core.match;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using System;
using System.Collections.Generic;
using System.Linq;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay.Entities;

namespace zen.src.match.offlinePlay.actions
{
    public class Dedicate : OfflineAction
    {
        private readonly bool isEndOfTurn;
        public Dedicate(bool isEndOfTurn = false)
            => this.isEndOfTurn = isEndOfTurn;

        public override IEnumerable<OfflineAction> execute()
        {
            var dedications = ((ZenOfflineMatch) Match).CalculateDedications();
            var player = Match.Entities[Match.Attributes.GetValue<EntityID?>(ZenAttributes.ActivePlayer)] as OfflinePlayerEntity;
            // TIE when more than one player shares the most targets; otherwise SELF when the best
            // target is that single leader, else OTHER.
            var dedicationType = dedications.playerWithMosttargets.Count > 1
                ? DedicationTypes.TIE
                : dedications.bestTarget.target
                  == dedications.playerWithMosttargets[0].Key 
                    ? DedicationTypes.SELF 
                    : DedicationTypes.OTHER;

            // Pond IDs ordered by placement count, highest first.
            var sortedDedications = dedications.tilePlacements
                .Select(kv => kv.Key)
                .OrderByDescending(entityID => dedications.tilePlacements[entityID]);

            // For a tie, only ponds at the highest count are kept, shuffled: counts {A:3, B:3,
            // C:1} give A and B in random order. Otherwise every pond is kept, so A, B, C.
            var toDedicate = dedicationType == DedicationTypes.TIE
                ? sortedDedications.TakeWhile(entityID => dedications.tilePlacements[entityID] == dedications.hightestNumberOfTilePlacements).Select(entityID => Entities[entityID]).ToArray().Shuffle()
                : sortedDedications.Select(entityID => Entities[entityID]).ToArray();

            var hasDedicated = PlayerState.SelectDedications(player, dedicationType, toDedicate);

            // When the selection is declined, no actions are yielded and no score is awarded.
            if (!hasDedicated) yield break;

            var actions = new List<OfflineAction>();
            for (int dedicationIndex = 0; dedicationIndex < toDedicate.Length; dedicationIndex++)
            {
                var cur = toDedicate[dedicationIndex];
                // A missing parent ID becomes entity 0.
                var curParent = cur.ParentId ?? 0;
                var curTile = Match.Entities[curParent] as OfflineTileEntity;
                var curPond = cur as OfflinePondEntity;
                // Score is floor(2 / d): d is 2 for every tie, so 1 point each; otherwise the
                // first pond gets 2 and each later pond 1.
                int score = (int)Math.Floor((double)2 / (dedicationType == DedicationTypes.TIE ? 2 : (dedicationIndex == 0 ? 1 : 2)));

                actions.Add(new ChangeAttributeValue(curParent, ZenAttributes.Dedicated, true));
                actions.Add(new MoveOffline(
                          cur,
                          curParent,
                          DestinationState.MATCH_SELECTED,
                          attributePadding: (attr) => attr.Set(ZenAttributes.Winner, dedicationType)
                      ));
                actions.Add(new LogAction(
                            "Zen.txt_Log_Dedicate_DedicatedTile",
                            curTile.Parent as OfflinePlayerEntity,
                            curTile,
                            PersonalRack.getBoardPositionName(curTile),
                            curPond.PondColor.Display(),
                            null
                        ));

                // Awarded during this loop, before the collected actions are yielded.
                PlayerState.AwardScore(score);
            }
            foreach (var action in actions) yield return action;
        }
    }
}
