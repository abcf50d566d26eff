/*
 * Command that shows a thank-you screen for each pending registration-reward notification, one at
 * a time.
 */
using System;
using System.Collections;
using cardinal.src.account.messages.incoming;
using solnerex.core.commands;
using solnerex.core.notifications;
using solnerex.core.notifications.messages.incoming;
using UnityEngine;

namespace cardinal.src.login.anonymous.commands
{
    public class ConsumeBeamThanks : Command
    {
        private readonly Notifications notifications;

        public ConsumeBeamThanks(Notifications notifications)
        {
            if (notifications == null)
            {
                throw new ArgumentNullException("notifications");
            }
            this.notifications = notifications;
        }

        protected override IEnumerator execute()
        {
            Notification notice;
            // Each notice is acknowledged only after its screen's coroutine completes; the loop
            // ends when TryGet reports none left.
            while (notifications.TryGet<RegistrationRewarded>(out notice))
            {
                yield return new ShowBeamThanks((RegistrationRewarded)notice.Payload);
                notifications.Acknowledge(notice);
            }
        }
    }
}
