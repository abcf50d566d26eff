/*
 * Tracks which slice of a list is visible: the first visible index, the page size, the item count,
 * and whether paging forward or back is possible. Each property setter marks the model dirty only
 * when its value actually changes, so the version moves only on real changes. Index moves from 0
 * in whole-page steps, and the paging flags are recomputed after each step, count change and
 * reset.
 */
namespace cardinal.src.cardsScreen.paging
{
    using System;
    using System.Collections.Generic;
    using solnerex.core;

    public class PagingModel : VersionedModel
    {
        /// <summary>
        /// Only the constructor writes these fields directly; everywhere else goes through the
        /// setters, which keep dirty marking in step with the values.
        /// </summary>
        private int unsafeIndex;
        private int unsafePageSize;
        private bool unsafeCanIncrement;
        private bool unsafeCanDecrement;
        private int unsafeCount;

        /// <summary>
        /// The paging flags are set by updateButtons here and again on a Count change, Reset or
        /// paging.
        /// </summary>
        public PagingModel(int count, int pageSize)
        {
            // Negative arguments throw. Zero is allowed and leaves both paging flags false.
            if (pageSize < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            this.unsafeIndex = 0;
            this.unsafePageSize = pageSize;
            this.unsafeCount = count;
            this.updateButtons();
        }

        public int Index
        {
            get
            {
                return this.unsafeIndex;
            }
            private set
            {
                if (this.unsafeIndex != value)
                {
                    this.unsafeIndex = value;
                    this.markDirty();
                }
            }
        }

        public int PageSize
        {
            get
            {
                return this.unsafePageSize;
            }
            private set
            {
                if (this.unsafePageSize != value)
                {
                    this.unsafePageSize = value;
                    this.markDirty();
                }
            }
        }

        public bool CanIncrement
        {
            get
            {
                return this.unsafeCanIncrement;
            }
            private set
            {
                if (this.unsafeCanIncrement != value)
                {
                    this.unsafeCanIncrement = value;
                    this.markDirty();
                }
            }
        }

        public bool CanDecrement
        {
            get
            {
                return this.unsafeCanDecrement;
            }
            private set
            {
                if (this.unsafeCanDecrement != value)
                {
                    this.unsafeCanDecrement = value;
                    this.markDirty();
                }
            }
        }

        public int Count
        {
            get
            {
                return this.unsafeCount;
            }
            // Recomputes the flags because CanIncrement depends on the count.
            set
            {
                if (this.unsafeCount != value)
                {
                    this.unsafeCount = value;
                    this.updateButtons();
                    this.markDirty();
                }
            }
        }

        /// <summary>
        /// Count is set before PageSize, so its own flag update uses the old page size. The final
        /// updateButtons call recomputes the flags with the new size, because the PageSize setter
        /// doesn't do so.
        /// </summary>
        public void Reset(int totalItems, int pageSize)
        {
            if (pageSize < 0 || totalItems < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            this.Index = 0;
            this.Count = totalItems;
            this.PageSize = pageSize;
            this.updateButtons();
        }

        /// <summary>
        /// The visible range runs from Index up to but not including Index + PageSize. For example,
        /// Index 8 with PageSize 8 covers 8 to 15 even when Count is lower.
        /// </summary>
        public bool IndexIsVisible(int targetIndex)
        {
            return targetIndex >= this.Index && targetIndex < this.Index + this.PageSize;
        }

        public bool IndexInRange(int targetIndex)
        {
            return targetIndex >= 0 && targetIndex < this.Count;
        }

        /// <summary>
        /// Steps one page at a time until the target is visible, and returns true if it moved
        /// forward at least once. For example, with Index 0 and PageSize 8, target 18 takes two
        /// increments to reach 16 and returns true. Out-of-range targets change nothing and return
        /// false.
        /// </summary>
        public bool PageToIndex(int targetIndex)
        {
            bool exitToRight = false;
            if (targetIndex >= 0 && targetIndex < this.Count)
            {
                while (!this.IndexIsVisible(targetIndex))
                {
                    if (targetIndex < this.Index)
                    {
                        // Target is to the left
                        this.Decrement();
                    }
                    else if (this.Index + this.PageSize <= targetIndex)
                    {
                        // Target is to the right
                        exitToRight = true;
                        this.Increment();
                    }
                }
            }
            return exitToRight;
        }

        /// <summary>
        /// Throws unless CanIncrement is set, so callers check the flag before paging.
        /// </summary>
        public void Increment()
        {
            if (!this.CanIncrement)
            {
                throw new InvalidOperationException();
            }
            this.Index += this.PageSize;
            this.updateButtons();
        }

        public void Decrement()
        {
            if (!this.CanDecrement)
            {
                throw new InvalidOperationException();
            }
            this.Index -= this.PageSize;
            this.updateButtons();
        }

        /// <summary>
        /// With Count 20 and PageSize 8: Index 0 can only go forward (0 &lt; 12), Index 8 can go
        /// both ways, and Index 16 can only go back (16 is not below 12). A zero count or page size
        /// disables both directions.
        /// </summary>
        private void updateButtons()
        {
            if (this.Count == 0 || this.PageSize == 0)
            {
                this.CanIncrement = false;
                this.CanDecrement = false;
            }
            else
            {
                this.CanDecrement = this.Index > 0;
                this.CanIncrement = this.Index < this.Count - this.PageSize;
            }
        }

        /// <summary>
        /// Appends without clearing, so the caller clears pageItems first, and a source list whose
        /// length differs from Count throws. With Index 16, PageSize 8 and Count 20, it adds items
        /// 16 to 19.
        /// </summary>
        public void GetCurrentPage<T>(IList<T> sourceItems, IList<T> pageItems)
        {
            if (sourceItems.Count != this.Count)
            {
                throw new InvalidOperationException();
            }
            for (int i = this.Index; i < this.Index + this.PageSize && i < this.Count; ++i)
            {
                pageItems.Add(sourceItems[i]);
            }
        }
    }
}
