/*
 * Matchmaking queues: three Hydra queues, then PBM queues for two, three and four players in base
 * and expansion forms, valued 0 to 8.
 */
using cardinal.src.match;

namespace cardinal.matchMaking.enums {
    public enum QueueName {
        HydraSinglePlayer,
        HydraOneVsOne,
        HydraCasualOneVsOne,
        PBMTwoPlayer,
        PBMThreePlayer,
        PBMFourPlayer,
        PBMTwoPlayerExpansion,
        PBMThreePlayerExpansion,
        PBMFourPlayerExpansion
    }
}
