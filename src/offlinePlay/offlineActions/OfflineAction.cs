/*
 * Base class for offline game steps, each of which is also an enumerable of actions. Enumerating
 * an action runs execute, which does its work in place and yields further actions for the caller
 * to run in turn, so actions form a tree that is walked lazily. Callers set a context with
 * WithContext or InheritContext before running, and derived execute and undo bodies read it.
 * Match, entities and the event reactor come from an OfflineMatch found on first use. Undo wraps
 * the derived undo steps as one action, and by default there are none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers.messages.incoming;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using solnerex.core.match.selection.messages.outgoing;
using solnerex.core.session;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;

namespace offlinePlay.offlineActions
{
    public abstract class OfflineAction : IEnumerable<OfflineAction>
    {
        private OfflineMatch match;
        protected OfflineContext context;
        public abstract IEnumerable<OfflineAction> execute();

        public OfflineMatch Match
        {
            // The match is looked up on first access and cached in the field for later calls.
            get { return match ?? (match = Finder.FindOrThrow<OfflineMatch>()); }
        }

        public Dictionary<EntityID, OfflineEntity> Entities
        {
            get { return Match.Entities; }
        }

        public OfflineEventReactor EventReactor
        {
            get { return Match.EventReactor; }
        }
        
        /// <summary>
        /// Starts true, so an action that never sets it counts as succeeded; target pickers clear
        /// it when no target comes back.
        /// </summary>
        private bool succeeded = true;
        
        public bool Succeeded
        {
            get { return succeeded; }
            protected set{succeeded = value;}
        }

        public OfflineAction Undo(OfflineContext context)
        {
            return OfflineActionDecorators.AsAction(undo(context));
        }

        protected virtual IEnumerable<OfflineAction> undo(OfflineContext context)
        {
            yield break;
        }

        /// <summary>
        /// Runs the given action as a step of this one.
        /// </summary>
        protected OfflineAction macroAction(OfflineAction action)
        {
            return action;
        }

        /// <summary>
        /// Has the client run the given client action.
        /// </summary>
        protected OfflineAction macroAction(ClientAction action)
        {
            return new RunClientAction() { ClientAction = action }.Send();
        }

        public IEnumerator<OfflineAction> GetEnumerator()
        {
            return execute().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return execute().GetEnumerator();
        }

        public OfflineAction WithContext(OfflineAction action)
        {
            return WithContext(action.context);
        }

        public OfflineAction WithContext(OfflineContext context)
        {
            if (context == null)
            {
                throw new ArgumentException("WithContext called on a null context");
            }
            // Unlike InheritContext, this always replaces any context the action already had.
            this.context = new OfflineContext(context);
            return this;
        }

        public OfflineAction WithContext(OfflineEntity source)
        {
            context = new OfflineContext(source, source);
            return this;
        }

        public OfflineAction InheritContext(OfflineAction action)
        {
            return InheritContext(action.context);
        }

        public OfflineAction InheritContext(OfflineContext context)
        {
            // Keeps an existing context, so an action that was given its own context earlier is
            // not overridden by its parent's.
            if (this.context == null)
            {
                this.context = new OfflineContext(context);
            }
            return this;
        }
    }
}
