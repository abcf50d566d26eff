/*
 * Reward stinger data holding the guild involved and the new level reached, both fixed at
 * construction.
 */
using hydra.enums;

namespace cardinal.src.rewards.data
{
    public class GuildRewardsStinger : RewardStinger
    {
        public readonly Guilds Guild;
        public readonly uint NewLevel;
        
        public GuildRewardsStinger(Guilds guild,
            uint newLevel)
        {
            Guild = guild;
            NewLevel = newLevel;
        }
    }
}
