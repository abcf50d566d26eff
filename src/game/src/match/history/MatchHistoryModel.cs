/*
 * Keeps up to maxItems MatchHistoryItem objects that mirror the newest visible children of the
 * play-history tray entity. Reading Items or Version triggers a resync, which is skipped while
 * Locked is set or while the tray's version is unchanged. A resync drops items whose entity is
 * gone or no longer sits under the tray. It also drops the oldest items when more entries have
 * arrived than fit. It then appends items for the newest tray children, from oldest to newest. The
 * nested LegitimateChildren filters the tray's children and recomputes that filter whenever the
 * tray's version or the sum of its children's versions changes.
 */
using System;
using System.Collections.Generic;
using hydra.match;
using UnityEngine;
using solnerex.core.match;
using hydra.attributes;

namespace game.src.match.history {
    public class MatchHistoryModel : VersionedModel {
        private readonly HydraEntities entities;
        private readonly LegitimateChildren tray;
        /// <summary>
        /// A negative value means no cap; 0 means nothing is ever appended.
        /// </summary>
        private readonly int maxItems;

        private readonly VersionedList<MatchHistoryItem> mutableItems;
        private readonly ReadOnlyVersionedList<MatchHistoryItem> unsafeItems;

        private bool locked;

        /// <summary>
        /// Tray count at the previous resync, used to work out how many entries have arrived since
        /// then.
        /// </summary>
        private int allEntriesCount;

        public MatchHistoryModel(HydraEntities entities, int maxItems) {
            if(entities == null) throw new ArgumentNullException();
            // Both the entities and the tray are required up front, so later reads can rely on
            // them.
            if(entities.PlayHistoryTray == null) throw new ArgumentException("Entities does not contain Tray");

            this.maxItems = maxItems;
            this.entities = entities;
            this.tray = new LegitimateChildren(entities.PlayHistoryTray);
            this.mutableItems = new VersionedList<MatchHistoryItem>();
            this.unsafeItems = this.mutableItems.AsReadOnly;
        }

        public ReadOnlyVersionedList<MatchHistoryItem> Items {
            get { 
                updateItems();
                return unsafeItems;
            }
        }

        /// <summary>
        /// While locked, Items keeps its contents even if the tray changes. cachedChildren is not
        /// advanced, so the next read after unlocking picks the change up.
        /// </summary>
        public bool Locked {
            get { return locked; }
            set { 
                if(locked != value) {
                    locked = value;
                    markDirty();
                }
            }
        }

        private ulong cachedChildren;
        private void updateItems() {
            if(!Locked && cachedChildren != tray.Version) {
                cachedChildren = tray.Version;

                if(tray.Count == 0) {
                    if(mutableItems.Count > 0) {
                        mutableItems.Clear();
                        markDirty();
                    }
                } else {
                    // Example: with maxItems 5 and 7 tray children, desiredCount is min(5, 7) = 5.
                    var desiredCount = maxItems >= 0 ? Mathf.Min(maxItems, tray.Count) : tray.Count;

                    int numNewItems = mutableItems.Count;
                    // Works out how many of the oldest items must go to make room. Example: with 5
                    // items, a previous tray count of 5 and a tray count of 7 now, 2 entries are
                    // new, so only 3 items may stay.
                    if(maxItems > 0 && tray.Count > maxItems ) {
                        int newEventsCount = tray.Count - allEntriesCount;
                        numNewItems = mutableItems.Count - newEventsCount;
                    }
                    // i advances only on a kept item; RemoveAt shifts the next item into slot i.
                    for(int i=0; i<mutableItems.Count;) {
                        EntityComponent other;
                        // The count test removes items from the front, which holds the oldest,
                        // until the list is down to the allowed size. In the example above, index
                        // 0 is removed twice, leaving 3 items.
                        if(entities.All.TryGetValue(mutableItems[i].ID, out other) && other.Parent == tray.Entity && mutableItems.Count <= numNewItems) {
                            ++i;
                        } else {
                            mutableItems.RemoveAt(i);
                        }
                    }

                    // Appends the newest missing children in order. With desiredCount 5, 3 items
                    // kept and 7 children, index runs 2 then 1, which adds tray[5] and then
                    // tray[6].
                    while(mutableItems.Count < desiredCount) {
                        var index = desiredCount - mutableItems.Count;
                        mutableItems.Add(new MatchHistoryItem(entities, tray[tray.Count - index]));
                        markDirty();
                    }

                    allEntriesCount = tray.Count;
                }
            }
        }

        /// <summary>
        /// Resyncs first, so the returned version already reflects any item changes made by this
        /// read.
        /// </summary>
        public override ulong Version {
            get {
                updateItems();
                return base.Version;
            }
        }

        /// <summary>
        /// Tray children that pass the filter: each must be introduced, and its
        /// hidden-from-deckbuilder attribute must be true or null. Entries whose value is false are
        /// left out.
        /// </summary>
        private class LegitimateChildren : VersionedModel, IEnumerable<EntityComponent> {
            public readonly EntityComponent Entity;

            private ulong cachedParentVersion;
            private ulong cachedChildrenVersion;

            private readonly List<EntityComponent> items = new List<EntityComponent>();

            public LegitimateChildren(EntityComponent parent) {
                Entity = parent;
                updateItems();
            }


            
            public int Count {
                get {
                    updateItems();
                    return items.Count;
                }
            }

            public List<EntityComponent>.Enumerator GetEnumerator() {
                updateItems();
                return items.GetEnumerator();
            }

            /// <summary>
            /// Sums every child's version on each call, so any child bump, any added child or any
            /// removed child usually changes the total and forces a rebuild.
            /// </summary>
            private void updateItems() {
                ulong childrenVersion = 0;
                foreach(var child in Entity.Children) {
                    childrenVersion += child.Version;
                }

                if(cachedParentVersion != Entity.Version || cachedChildrenVersion != childrenVersion) {
                    cachedParentVersion = Entity.Version;
                    cachedChildrenVersion = childrenVersion;

                    // Marks this model dirty whenever the filtered list is rebuilt, so the tray's
                    // Version moves and the outer model resyncs.
                    markDirty();
                    items.Clear();
                    foreach(var child in Entity.Children) {
                        if(!child.Introduced) continue;

                        var definitelyNotHiddenFromDeckbuilder = child.GetAttribute<bool?>(HydraAttributes.HydraHiddenFromDeckbuilder).Value;
                        if(definitelyNotHiddenFromDeckbuilder == true || definitelyNotHiddenFromDeckbuilder == null) {
                            items.Add(child);
                        }
                    }
                }
            }

            public EntityComponent this[int index] {
                get {
                    updateItems();
                    return items[index];
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return GetEnumerator();
            }

            IEnumerator<EntityComponent> IEnumerable<EntityComponent>.GetEnumerator() {
                return GetEnumerator();
            }

            /// <summary>
            /// Rebuilds before answering, so a change to a child shows up in the version that is
            /// returned.
            /// </summary>
            public override ulong Version {
                get {
                    updateItems();
                    return base.Version;
                }
            }
        }
    }
}
