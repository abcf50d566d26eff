/*
 * Describes an event as a name plus a copied context, and decides whether a fired event matches a
 * listener built with WithContext and Where.
 */
using System;
using System.Collections.Generic;
using offlinePlay.offlineContext;

namespace offlinePlay.offlineActions {
    public class OfflineEvent {
        public readonly string Name;
        private List<Func<OfflineContext, bool>> propertiesPhrases = new List<Func<OfflineContext, bool>>();

        public OfflineEvent(string name) {
            Name = name;
        }

        public OfflineContext Context { get; private set; }

        public OfflineEvent WithContext(OfflineContext context) {
            if (context == null) {
                throw new ArgumentException("WithContext called on a null context");
            }
            // Copies the context so that later changes to the caller's parameters don't reach this
            // event.
            Context = new OfflineContext(context);
            return this;
        }

        public OfflineEvent Where(Func<OfflineContext, bool> propertiesPhrase) {
            propertiesPhrases.Add(propertiesPhrase);
            return this;
        }

        /// <summary>
        /// Matches when the names are equal, every parameter of the trigger's context also exists
        /// here with an equal value, and every Where predicate passes on the trigger's context;
        /// both events need a context set. For example, trigger Draw {player: P} matches listener
        /// Draw {player: P, zone: Z} but not listener Draw {}.
        /// </summary>
        public bool FiredBy(OfflineEvent trigger) {
            if (trigger.Name == Name) {
                foreach (var expected in trigger.Context.Parameters) {
                    if (!Context.Parameters.ContainsKey(expected.Key) || !trigger.Context.Parameters[expected.Key].Equals(Context.Parameters[expected.Key])) {
                        return false;
                    }
                }
                foreach (var where in propertiesPhrases) {
                    if (!where(trigger.Context)) {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }
}
