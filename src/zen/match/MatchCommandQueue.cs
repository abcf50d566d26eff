/*
 * Extends the command queue with pausing by any number of registered objects, and with filtering
 * of the pending commands. TerminateEarly keeps the pending commands a predicate accepts and can
 * interrupt the running one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using solnerex.core.commands;

namespace zen.match
{
    public class MatchCommandQueue : CommandQueue
    {
        private readonly HashSet<IPauseCommandQueue> pausers = new HashSet<IPauseCommandQueue>();

        /// <summary>
        /// Dequeuing is paused while at least one registered pauser has PauseDequeue set; with no
        /// pausers it is never paused.
        /// </summary>
        protected override bool getIsDequeuePaused()
        {
            bool rv = false;
            foreach (var pauser in pausers)
                if (pauser.PauseDequeue)
                {
                    rv = true;
                    break;
                }
            return rv;
        }

        /// <summary>
        /// Keeps the commands the predicate accepts, in their original order, and drops the rest.
        /// </summary>
        public void RemoveWhere(Func<Command, bool> filterPredicate)
        {
            List<Command> filtered = queue.Where(filterPredicate).ToList();
            queue.Clear();
            foreach (Command cmd in filtered)
            {
                queue.Enqueue(cmd);
            }
        }

        /// <summary>
        /// Drops the pending commands the predicate rejects, and interrupts the running command
        /// if the predicate rejects it too.
        /// </summary>
        public void TerminateEarly(Func<Command, bool> keepPredicate)
        {
            RemoveWhere(keepPredicate);
            // A running command that is not IInterruptable keeps running whatever the predicate
            // says.
            var current = CurrentCommand as IInterruptable;
            if (current != null && !keepPredicate(CurrentCommand))
                current.Interrupt();
        }

        public void Register(IPauseCommandQueue pauser)
        {
            // A HashSet, so registering the same pauser twice adds one entry, and a single
            // Unregister removes it.
            pausers.Add(pauser);
        }

        public void Unregister(IPauseCommandQueue pauser)
        {
            pausers.Remove(pauser);
        }
    }
}
