#region Using Statements
using System;
using UnityEngine;

using Debug = UnityEngine.Debug;
#endregion

namespace solnerex.core.data.versionedList {
    /// <summary>
    /// An object that allows stepping through indices, which is guaranteed to produce valid results.
    /// </summary>
    public class StepableIndex: VersionedModel {
        #region Constructors
        public StepableIndex() {}
        #endregion

        private int _TotalItems;

        private bool _Circular = true;
        /// <summary>
        /// Enables boundary wrapping when stepping past the upper and lower bounds of the current page.
        /// </summary>
        public bool Circular {
            get { return _Circular; }
            set {
                if (_Circular != value) {
                    _Circular = value;
                    markDirty();
                }
            }
        }

        private bool _UsePages = true;
        /// <summary>
        /// Enforces the constraint such that all indices fall with an even divisor of the step size.
        /// </summary>
        public bool UsePages {
            get { return _UsePages; }
            set {
                if (_UsePages != value) {
                    _UsePages = value;
                    markDirty();
                }
            }
        }

        private int _StepSize = 1;
        /// <summary>
        /// The size of the steps required to bridge between indices.
        /// </summary>
        public int StepSize {
            get { return _StepSize; }
            set {
                // Kept at least 1, which stops enforcePages from dividing by zero and stops a step
                // from standing still.
                value = Mathf.Max(1, value);
                if (_StepSize != value) {
                    _StepSize = value;
                    markDirty();
                }
            }
        }

        /// <summary>
        /// The total amount of data being indexed.
        /// </summary>
        public int TotalItems {
            get { return _TotalItems; }
            set {
                // Negative totals are stored as 0.
                value = Mathf.Max(0, value);
                if (_TotalItems != value) {
                    _TotalItems = value;
                    markDirty();
                }
            }
        }

        private int index;
        /// <summary>
        /// The current index.
        /// </summary>
        public int Index {
            get { update(); return index; }
        }

        private int? previousIndex;
        /// <summary>
        /// Indicates whether or not a previous index is available to be stepped to.
        /// </summary>
        public bool HasPrevious {
            get { update(); return previousIndex.HasValue; }
        }

        private int? nextIndex;
        /// <summary>
        /// Indicates whether or not a next index is available to be stepped to.
        /// </summary>
        public bool HasNext {
            get { update(); return nextIndex.HasValue; }
        }

        private ulong cached;

        /// <summary>
        /// Steps to the next index if able.
        /// </summary>
        public void StepNext() {
            if (HasNext) {
                // nextIndex is current here because HasNext ran update. markDirty makes the next
                // read clamp the new index and recompute both neighbours.
                index = nextIndex.Value;
                markDirty();
            }
        }

        /// <summary>
        /// Steps to the previous index if able.
        /// </summary>
        public void StepPrevious() {
            if (HasPrevious) {
                index = previousIndex.Value;
                markDirty();
            }
        }

        /// <summary>
        /// Steps to the indicated index; it is brought into range on the next update.
        /// </summary>
        public void StepToIndex(int index) {
            // Any value is stored as given. Index returns it only after update has clamped and
            // paged it.
            if (this.index != index) {
                this.index = index;
                markDirty();
            }
        }


        #region Helpers
        /// <summary>
        /// Recomputes only when Version differs from the version seen last time, which is why every
        /// setter and step calls markDirty.
        /// </summary>
        private void update() {
            if (cached != Version) {
                cached = Version;
                // With no items the index is left unclamped and both neighbours are null, so
                // stepping does nothing.
                if (TotalItems == 0) {
                    previousIndex = null;
                    nextIndex = null;
                } else {
                    // Example: with 10 items and StepSize 3, index 8 stays 8 after the clamp and
                    // pages down to 6.
                    index = Mathf.Clamp(index, 0, TotalItems - 1);
                    index = enforcePages(index);

                    int i1 = index - StepSize;
                    int i2 = index + StepSize;
                    bool hasPrev, hasNext;
                    // Example without wrapping: with 10 items and StepSize 3, index 6 gives
                    // previous 3 and next 9, since 9 < 10.
                    if (!Circular) {
                        hasPrev = i1 >= 0;
                        hasNext = i2 < TotalItems;
                    } else {
                        hasPrev = true;
                        // With pages, enforcePages turns any negative into -1, so adding
                        // TotalItems lands on the last item and a later update pages it down.
                        // Example: with 10 items and StepSize 4, index 0 gives 9, stored as 8.
                        if (i1 < 0) { i1 = enforcePages(i1) + TotalItems; }
                        hasNext = true;
                        // Example: with 10 items and StepSize 3, index 9 gives 12 % 10 = 2, which
                        // pages down to 0.
                        i2 %= TotalItems;
                    }

                    previousIndex = hasPrev? i1 : null;
                    nextIndex = hasNext? i2 : null;
                }

            }
        }

        /// <summary>
        /// Non-negative values round down to a multiple of StepSize. Negatives become -1 so the
        /// circular branch can add TotalItems.
        /// </summary>
        private int enforcePages(int index) {
            if (UsePages) {
                if (index < 0) {
                    index = -1;
                } else {
                    index = (index/StepSize) * StepSize;
                }
            }

            return index;
        }
        #endregion
    }
}
