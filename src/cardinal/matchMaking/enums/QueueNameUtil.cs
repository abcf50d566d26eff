/*
 * Only HydraOneVsOne counts as PvP; a null nullable queue never does.
 */
namespace cardinal.matchMaking.enums {
    public static class QueueNameUtil {
        public static bool IsPvP( this QueueName? queue ) => queue.HasValue && queue.Value.IsPvP();
        public static bool IsPvP( this QueueName queue ) => queue == QueueName.HydraOneVsOne;
    }
}
