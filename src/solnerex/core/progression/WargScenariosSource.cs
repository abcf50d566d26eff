/*
 * Keeps the account's scenarios as components keyed by ID, plus the ordered list of roots, both
 * shared by put and link and exposed through read-only wrappers. The constructor subscribes one
 * handler overload per message type; ScenariosRequested replaces everything, ScenarioDiff merges
 * into what is held, and Disconnected clears the set and both flags. Every handler ends with
 * markDirty, so readers of the inherited version see each change. All and Roots throw until the
 * first full list has arrived.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using core.campaign.messages.incoming;
using solnerex.core.session;

namespace solnerex.core.progression
{
    /// <summary>
    /// Loads the account's scenarios from the server: Request sends GetScenarios and the answer,
    /// ScenariosRequested, fills the set; a ScenarioDiff later updates or adds scenarios in place.
    /// A disconnect empties the set until the next Request.
    /// </summary>
    public class WargScenariosSource : VersionedModel, IScenariosSource
    {
        public WargScenariosSource(SessionProvider sessionProvider, IScenarioFactory factory, Predicate<SerializableScenario> include)
        {
            this.sessionProvider = sessionProvider;
            this.factory = factory;
            // A null filter keeps every scenario.
            this.include = include ?? INCLUDE_ALL;
            all = new Dictionary<ScenarioID, ScenarioComponent>();
            // Built once over all and never rebuilt, so All always returns this same object.
            readonlyAll = new ReadOnlyDictionary<ScenarioID, ScenarioComponent>(all, all.GetEnumerator);
            roots = new List<ScenarioComponent>();
            // List.AsReadOnly wraps roots without copying, so Roots reflects later changes to the
            // list.
            readonlyRoots = roots.AsReadOnly();

            // The overload of handle is chosen by each type argument.
            sessionProvider.AddListener<SessionProvider.Disconnected>(handle);
            sessionProvider.AddListener<ScenariosRequested>(handle);
            sessionProvider.AddListener<ScenarioDiff>(handle);
        }

        public bool Initialized { get; private set; }

        public ReadOnlyDictionary<ScenarioID, ScenarioComponent> All
        {
            get
            {
                assertInitialized();
                return readonlyAll;
            }
        }

        public IList<ScenarioComponent> Roots
        {
            get
            {
                assertInitialized();
                return readonlyRoots;
            }
        }

        public void Request()
        {
            // Another call while the request is answered or pending sends nothing; after
            // Disconnected both flags are false, so the next call sends again.
            if (!Initialized && !loading)
            {
                sessionProvider.WriteSimpleMessage("GetScenarios");
                loading = true;
            }
        }

        private void assertInitialized()
        {
            if (!Initialized) throw new InvalidOperationException("Scenarios not initialized!");
        }

        /// <summary>
        /// A scenario already held is updated in place, so references to it stay good; a new one
        /// is made by the factory.
        /// </summary>
        private void put(SerializableScenario[] scenarios)
        {
            if (scenarios == null) return;
            foreach (SerializableScenario scenario in scenarios)
            {
                // A filtered-out scenario is never stored, and link only makes roots of scenarios
                // found in all, so it never becomes a root either.
                if (!include(scenario)) continue;
                ScenarioComponent held;
                // UpdateWith keeps the same component object, so parents' child lists and the
                // roots list still point at it.
                if (all.TryGetValue(scenario.ScenarioID, out held)) held.UpdateWith(scenario);
                else all.Add(scenario.ScenarioID, factory.Create(scenario));
            }
            // Link runs with the whole received array, filtered ones included.
            link(scenarios);
        }

        /// <summary>
        /// Links every scenario to its children and makes the roots those that are nobody's child,
        /// in the server's order: first those held before, then the new ones.
        /// </summary>
        private void link(SerializableScenario[] received)
        {
            // Collects every ID any held scenario names as a child, even IDs that are not held.
            var children = new HashSet<ScenarioID>();
            foreach (ScenarioComponent scenario in all.Values)
            {
                var list = new List<ScenarioComponent>();
                if (scenario.ChildIDs != null)
                    foreach (ScenarioID id in scenario.ChildIDs)
                    {
                        ScenarioComponent child;
                        if (all.TryGetValue(id, out child)) list.Add(child);
                        children.Add(id);
                    }
                // Each held scenario's list is rebuilt on every call, so a child that arrives in a
                // later diff is picked up by a parent held before. Example: A lists B, and B
                // arrives in a diff; A now gets children [B], and B does not become a root.
                scenario.SetChildren(list);
            }

            // A root that a parent now names as a child leaves the roots.
            roots.RemoveAll(scenario => children.Contains(scenario.ScenarioID));
            // Only scenarios in this message can be appended; earlier roots keep their places in
            // front.
            foreach (SerializableScenario scenario in received)
            {
                ScenarioComponent root;
                // The Contains check keeps a root that is received again from being added twice.
                if (!children.Contains(scenario.ScenarioID) && all.TryGetValue(scenario.ScenarioID, out root) && !roots.Contains(root))
                    roots.Add(root);
            }
        }

        private void handle(ScenariosRequested evt)
        {
            // Both are cleared first, so scenarios missing from the full list are dropped.
            all.Clear();
            roots.Clear();
            put(evt.Scenarios);
            // If the answer holds no array, put returns early and the set is initialized but
            // empty.
            Initialized = true;
            loading = false;
            markDirty();
        }

        private void handle(ScenarioDiff evt)
        {
            // A diff that arrives before the full list, or after a disconnect, is dropped.
            if (!Initialized) return;
            put(evt.Scenarios);
            markDirty();
        }

        private void handle(SessionProvider.Disconnected evt)
        {
            all.Clear();
            roots.Clear();
            // Resetting loading lets the next Request send again.
            loading = false;
            Initialized = false;
            markDirty();
        }

        /// <summary>
        /// The default filter, used when the constructor is given null.
        /// </summary>
        public static bool INCLUDE_ALL(SerializableScenario scenario)
        {
            return true;
        }

        private bool loading;
        private readonly SessionProvider sessionProvider;
        private readonly IScenarioFactory factory;
        private readonly Predicate<SerializableScenario> include;
        private readonly Dictionary<ScenarioID, ScenarioComponent> all;
        private readonly ReadOnlyDictionary<ScenarioID, ScenarioComponent> readonlyAll;
        private readonly List<ScenarioComponent> roots;
        private readonly ReadOnlyCollection<ScenarioComponent> readonlyRoots;
    }
}
