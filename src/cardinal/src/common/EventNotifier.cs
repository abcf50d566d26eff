/*
 * Dispatches one named event to callbacks grouped by integer priority, calling lower priority
 * numbers first. A callback that returns true consumes the event and stops the dispatch. While any
 * blocker key is held, raising does nothing. Callbacks that throw during a raise are queued and
 * unregistered only after dispatch finishes, so the handler lists are never changed while they are
 * being walked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace cardinal.src.common
{
    class EventNotifier
    {
        public bool DebugOn = false;
	    private string eventName;
        /// <summary>
        /// Maps each priority to its callbacks in registration order. A priority key is removed
        /// once its list empties, so every key present has at least one callback.
        /// </summary>
        Dictionary<int, List<Func<bool>>> prioritizedHandlers = new Dictionary<int, List<Func<bool>>>();
        /// <summary>
        /// Holds the opaque keys of the current blockers. Because this is a set, blocking twice
        /// with the same key needs only one UnBlock.
        /// </summary>
        HashSet<int> blockers = new HashSet<int>();
        /// <summary>
        /// Collects callbacks that threw during the current raise, each paired with its priority,
        /// so cleanUpCallbacks can purge them after dispatch.
        /// </summary>
        List<Tuple<int, Func<bool>>> abandonedCallbacks = new List<Tuple<int, Func<bool>>>();

        public EventNotifier(string name)
        {
            eventName = name;
        }

        /// <summary>
        /// The same delegate may be registered more than once, even at one priority. It is then
        /// called once per registration.
        /// </summary>
        public void Register(int priority, Func<bool> callback)
        {
            if (!prioritizedHandlers.ContainsKey(priority))
            {
                prioritizedHandlers.Add(priority, new List<Func<bool>>());
            }
            prioritizedHandlers[priority].Add(callback);
            
            if (DebugOn)
            {
                Debug.Log(ToString() + " registered callback of priority " + priority);
            }
        }

        /// <summary>
        /// List.Remove drops only the first matching delegate, so a duplicated registration needs
        /// one UnRegister per copy.
        /// </summary>
        public void UnRegister(int priority, Func<bool> callback)
        {
            if (!prioritizedHandlers.ContainsKey(priority))
            {
                Debug.LogWarning(ToString() + " attempted to remove a callback at priority " + priority + " but priority doesn't exist!");
                return;
            }

            if (!prioritizedHandlers[priority].Contains(callback))
            {
                Debug.LogWarning(ToString() + " attempted to remove a callback at priority " + priority + " but callback doesn't exist!");
                return;
            }

            prioritizedHandlers[priority].Remove(callback);
            if (prioritizedHandlers[priority].Count == 0)
            {
                prioritizedHandlers.Remove(priority);
            }

            if (DebugOn)
            {
                Debug.Log(ToString() + " unregistered callback of priority " + priority);
            }
        }

        public void RaiseEvent()
        {
            if (blockers.Count > 0)
            {
                return;
            }

            if (DebugOn)
            {
                Debug.Log(ToString() + " raising event");
            }

            bool consumed = false;
            // The keys are copied into a sorted list, so a callback that registers or unregisters
            // during dispatch cannot break the enumeration. For example, priorities 5, -1 and 10
            // are visited as -1, 5, 10.
            var priorities = prioritizedHandlers.Keys.OrderBy(x => x).ToList();
            foreach (var priority in priorities)
            {
                List<Func<bool>> handlers;
                // A priority whose last callback was removed during this dispatch is no longer in
                // the dictionary and is skipped.
                if (!prioritizedHandlers.TryGetValue(priority, out handlers))
                {
                    continue;
                }
                // The loop walks a snapshot, so callbacks added to this priority during the raise
                // are not called until the next raise.
                foreach (var callback in handlers.ToList())
                {
                    try
                    {
                        // When a callback throws, consumed keeps its previous value, which is
                        // false at that point, so dispatch continues with the next callback.
                        consumed = callback();
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning(ToString() + " got an exception when attempting to call a delegate. Purging delegate." + System.Environment.NewLine +
                            "Exception: " + e.Message);
                        abandonedCallbacks.Add(new Tuple<int, Func<bool>>(priority, callback));
                    }

                    if (consumed)
                    {
                        break;
                    }
                }
                if (consumed)
                {
                    break;
                }
            }

            cleanUpCallbacks();
        }

        private void cleanUpCallbacks()
        {
            // The count is saved here because the loop below empties the list, and the warning
            // needs the number.
            int abandonCount = abandonedCallbacks.Count;
            if (abandonCount == 0)
            {
                return;
            }

            while (abandonedCallbacks.Count > 0)
            {
                // This goes through UnRegister so that a priority left empty is also removed from
                // the dictionary.
                UnRegister(abandonedCallbacks[0].Item1, abandonedCallbacks[0].Item2);
                abandonedCallbacks.RemoveAt(0);
            }
            Debug.LogWarning(abandonCount + " " + ToString() + " callbacks were not unregistered!");
        }

        /// <summary>
        /// Any int can serve as a key. Holders sharing the same key share a single entry, so one
        /// UnBlock releases it for all of them.
        /// </summary>
        public void Block(int magicNumber)
        {
            blockers.Add(magicNumber);
        }

        public void UnBlock(int magicNumber)
        {
            blockers.Remove(magicNumber);
        }

        public override string ToString()
        {
            return "EventNotifier " + eventName;
        }

        public int CallbackCount
        {
            get { return prioritizedHandlers.Values.Sum(x => x.Count); }
        }

        public bool IsBeingUsed
        {
            // EventNotifierManager discards the notifier once this turns false, and with it the
            // name, the priority lists and any DebugOn setting.
            get { return CallbackCount > 0 || blockers.Count > 0; }
        }
    }
}
