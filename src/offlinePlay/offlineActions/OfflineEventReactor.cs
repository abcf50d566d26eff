/*
 * Maps listener events to response actions, and on FireEvent gathers the responses of every
 * listener the fired event matches into one action through AsAction.
 */
using System.Collections.Generic;
using offlinePlay.offlineActions;

namespace offlinePlay.offlineActions {
    public class OfflineEventReactor {
        /// <summary>
        /// OfflineEvent does not override Equals, so keys compare by reference, and When throws if
        /// the same event object is registered twice.
        /// </summary>
        public Dictionary<OfflineEvent, OfflineAction> responses = new Dictionary<OfflineEvent, OfflineAction>();

        public void When(OfflineEvent evt, OfflineAction response) {
            responses.Add(evt, response);
        }

        public void Remove(OfflineAction action) {
            // Keys are collected first because removing from a dictionary while enumerating it
            // throws.
            var toRemove = new List<OfflineEvent>();
            foreach (var kv in responses) {
                if (kv.Value == action) {
                    toRemove.Add(kv.Key);
                }
            }
            foreach (var remove in toRemove) {
                responses.Remove(remove);
            }
        }

        public OfflineAction FireEvent(OfflineEvent evt) {
            var actions = new List<OfflineAction>();
            foreach (var response in responses) {
                if (response.Key.FiredBy(evt)) {
                    actions.Add(response.Value);
                }
            }
            return actions.AsAction();
        }
    }
}
