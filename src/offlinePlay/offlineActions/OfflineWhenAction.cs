/*
 * Registers an action with the match's event reactor to react to a given event. Running this
 * yields no steps, so the registered action is not run now.
 */
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;

namespace offlinePlay.offlineActions
{
    public class OfflineWhenAction : OfflineAction
    {
        private OfflineEvent evt;
        private OfflineAction action;

        public OfflineWhenAction(OfflineEvent evt, OfflineAction action)
        {
            this.evt = evt;
            this.action = action;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            EventReactor.When(evt, action);
            yield break;
        }
    }
}
