/*
 * Splits the rewards of a draft's claiming state into a chest batch and a list of granted unlocks.
 * The chest batch shares one header stinger. It also builds a map model of the finished adventure.
 * Definitions are sorted by runtime type; anything other than a chest or unlock is logged as an
 * error and dropped.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cardinal.src.products;
using cardinal.src.rewards.data;
using solnerex.core.products;
using hydra.adventure;
using UnityEngine;

namespace cardinal.adventure
{
    public class AdventureRewardsModel
    {
        public readonly AdventureModes Mode;
        public readonly RewardBatch? Chests;
        public readonly ReadOnlyCollection<UnlockGranted> Unlocks;
        public readonly AdventureMapModel Map;

        public AdventureRewardsModel(AdventureModes mode, ClaimingRewards rewards, DraftModeInfo mapInfo)
        {
            Mode = mode;
            Map = new AdventureMapModel(mapInfo, false);
            var chestBatch = new List<RewardComponent>();
            var unlocks = new List<UnlockGranted>();
            foreach (RewardDefinition definition in rewards.Rewards)
            {
                if (definition is ChestReward)
                {
                    chestBatch.Add(RewardComponent.Create((ChestReward)definition));
                }
                else if (definition is UnlockReward)
                {
                    unlocks.Add(new UnlockGranted((UnlockReward)definition));
                }
                else
                {
                    Debug.LogError("Unexpected reward in AdventureRewards: " + definition);
                }
            }

            // Chests stays null when no chest rewards arrived. ClaimRewards checks this to decide
            // whether to show the rewards scene and send the claim at all.
            if (chestBatch.Count > 0)
            {
                Chests = new RewardBatch
                {
                    Stinger = new GenericRewardsStinger("adventure.rewards.header"),
                    Rewards = chestBatch.AsReadOnly()
                };
            }
            else
            {
                Chests = null;
            }

            // Unlocks is never null; with no unlock rewards it is an empty view.
            Unlocks = unlocks.AsReadOnly();
        }
    }
}
