/*
 * Maps event names to EventNotifier instances. A notifier is created on the first Register or
 * Block for a name and discarded once it has no callbacks and no blockers. Raising or
 * unregistering a name that has no notifier only logs a warning. Callers locate the component
 * through FindOrThrow.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace cardinal.src.common
{
    class EventNotifierManager : MonoBehaviour
    {
        Dictionary<string, EventNotifier> notifiers = new Dictionary<string, EventNotifier>();

        public void Register(string eventName, int priority, Func<bool> callback)
        {
            addNotifierIfNeeded(eventName);
            notifiers[eventName].Register(priority, callback);
        }

        public void UnRegister(string eventName, int priority, Func<bool> callback)
        {
            // A notifier for a name exists only while it has callbacks or blockers, so an unknown
            // name here gets a warning rather than an exception.
            if (!notifiers.ContainsKey(eventName))
            {
                Debug.LogWarning("EventNotifierManager attempted to remove a callback from " + eventName +
                    " but the event does not have a notifier!");
                return;
            }
            notifiers[eventName].UnRegister(priority, callback);
            removeNotifierIfUnused(eventName);
        }

        public void RaiseEvent(string eventName)
        {
            if (!notifiers.ContainsKey(eventName))
            {
                Debug.LogWarning("EventNotifierManager attempted to raise event " + eventName + " but the event does not have a notifier!");
                return;
            }
            notifiers[eventName].RaiseEvent();
        }

        public void Block(string eventName, int magicNumber)
        {
            addNotifierIfNeeded(eventName);
            notifiers[eventName].Block(magicNumber);
        }

        /// <summary>
        /// Requires that a notifier exists for eventName, which a prior Block ensures. If the name
        /// is unknown, the dictionary indexer throws KeyNotFoundException.
        /// </summary>
        public void UnBlock(string eventName, int magicNumber)
        {
            notifiers[eventName].UnBlock(magicNumber);
            removeNotifierIfUnused(eventName);
        }

        void addNotifierIfNeeded(string eventName)
        {
            if (!notifiers.ContainsKey(eventName))
            {
                notifiers.Add(eventName, new EventNotifier(eventName));
            }
        }

        /// <summary>
        /// Requires eventName to be present, which every caller ensures just before calling.
        /// </summary>
        void removeNotifierIfUnused(string eventName)
        {
            if (!notifiers[eventName].IsBeingUsed)
            {
                notifiers.Remove(eventName);
            } 
        }

        public static EventNotifierManager FindOrThrow()
        {
            return solnerex.core.Finder.FindOrThrow<EventNotifierManager>();
        }
    }
}
