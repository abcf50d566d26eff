/*
 * Decides which incoming notifications are acknowledged automatically. Every payload type is,
 * except the seven types held in a fixed set, which are left for manual acknowledgment.
 */
using solnerex.core;
using solnerex.core.data.readonlyWrappers;
using solnerex.core.asynctournament;
using solnerex.core.notifications.messages.incoming;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cardinal.src.notifications
{
    public static class AutoAcknowledgeNotifications
    {
        private static ReadOnlyHashSet<Type> manuallyAcknowledged;

        static AutoAcknowledgeNotifications()
        {
            manuallyAcknowledged = new ReadOnlyHashSet<Type>(new HashSet<Type>()
            {
                typeof(src.commerce.messages.incoming.FullSellbackNotice),
                typeof(src.entitlements.messages.incoming.EntitlementsAwarded),
                typeof(src.rewards.messages.incoming.HaveSomeRewards),
                typeof(global::hydra.match.messages.HydraGameCompleted),
                typeof(src.account.messages.incoming.RegistrationRewarded),
                typeof(AsyncTournamentRewards),
                typeof(AsyncTournamentLeaderboardRewards)
            });
        }

        public static bool ShouldAutoAcknowledge(Notification notification)
        {
            // The lookup uses the payload's exact runtime type, so a subclass of a listed type is
            // still auto-acknowledged.
            return !manuallyAcknowledged.Contains(notification.Payload.GetType());
        }
    }
}
