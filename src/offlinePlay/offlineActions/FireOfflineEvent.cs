/*
 * Fires the stored event through the match's event reactor after giving the event this action's
 * context.
 */
using System.Collections.Generic;

namespace offlinePlay.offlineActions
{
    public class FireOfflineEvent : OfflineAction
    {
        private OfflineEvent evt;

        public FireOfflineEvent(OfflineEvent evt)
        {
            this.evt = evt;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            yield return EventReactor.FireEvent(evt.WithContext(context));
        }
    }
}
