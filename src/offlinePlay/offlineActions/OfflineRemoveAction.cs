/*
 * Removes the action in its public field from the event reactor; the constructor leaves that field
 * empty, so it must be set before running.
 */
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;

namespace offlinePlay.offlineActions
{
    public class OfflineRemoveAction : OfflineAction
    {
        public OfflineAction action;

        public OfflineRemoveAction()
        {
        }

        public override IEnumerable<OfflineAction> execute()
        {
            EventReactor.Remove(action);
            yield break;
        }
    }
}
