using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace solnerex.core.layout
{
    /// <summary>
    /// A layout that works out its transforms only when they are read after a change: setting the
    /// items or calling markDirty asks for one recalculate, done on the next read of Transforms
    /// or Version.
    /// </summary>
    public abstract class OnDemandLayout : ILayout
    {
        protected readonly List<LocalTransform> transforms = new List<LocalTransform>();
        private readonly VersionedList<Bounds> items = new VersionedList<Bounds>();
        private ulong version = 1;
        private bool dirty = false;

        public IVersionedList<Bounds> Items
        {
            get { return items; }
        }

        public IList<LocalTransform> Transforms
        {
            get
            {
                recalculateIfNeeded();
                return transforms;
            }
        }

        public virtual ulong Version
        {
            get
            {
                recalculateIfNeeded();
                return version;
            }
        }

        public void SetItems(IList<Bounds> contents)
        {
            SetItems((IEnumerable<Bounds>)contents);
        }

        public virtual void SetItems(IEnumerable<Bounds> contents)
        {
            items.Set(contents);
            markDirty();
        }

        public void SetItems(IList<MonoBounds> contents)
        {
            SetItems((IEnumerable<MonoBounds>)contents);
        }

        public virtual void SetItems(IEnumerable<MonoBounds> contents)
        {
            items.Set(contents.Select(item => item.Bounds));
            markDirty();
        }

        public virtual void ClearItems()
        {
            items.Clear();
            markDirty();
        }

        public abstract Bounds GetEncapsulatingBounds();

        protected void markDirty()
        {
            dirty = true;
        }

        /// <summary>
        /// Fills transforms with one entry for each of the items.
        /// </summary>
        protected abstract void recalculate();

        protected void recalculateIfNeeded()
        {
            if (dirty)
            {
                dirty = false;
                version++;
                recalculate();
            }
        }
    }
}
