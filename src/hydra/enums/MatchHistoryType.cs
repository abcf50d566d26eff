/*
 * Eight match modes numbered 0 to 7, SoloArena first and FriendChallenge last.
 */
using UnityEngine;
namespace hydra.enums
{
    public enum MatchHistoryType
    {
        SoloArena,
        VersusArena,
        ChaosArena,
        CasualBattle,
        RankedBattle,
        Story,
        Gauntlet,
        FriendChallenge
    }
}
