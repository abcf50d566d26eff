using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.layout
{
    /// <summary>
    /// A scene object that lays out items with its layout. The serialized fields of a subclass are
    /// handed to the layout (applyFieldsToLayout) before its transforms or version are read.
    /// </summary>
    public abstract class LayoutArea : MonoBehaviour
    {
        protected abstract ILayout layout { get; }

        protected abstract void applyFieldsToLayout();

        public IList<LocalTransform> Transforms
        {
            get
            {
                applyFieldsToLayout();
                return layout.Transforms;
            }
        }

        public ulong Version
        {
            get
            {
                applyFieldsToLayout();
                return layout.Version;
            }
        }

        public void SetItems(IList<Bounds> contents)
        {
            layout.SetItems(contents);
        }

        public void SetItems(IEnumerable<Bounds> contents)
        {
            layout.SetItems(contents);
        }

        public void SetItems(IList<MonoBounds> contents)
        {
            layout.SetItems(contents);
        }

        public void SetItems(IEnumerable<MonoBounds> contents)
        {
            layout.SetItems(contents);
        }

        public void ClearItems()
        {
            layout.ClearItems();
        }
        public ILayout GetLayout()
        {
            applyFieldsToLayout();
            return layout;
        }

        /// <summary>
        /// The bounds that hold all of the laid-out items.
        /// </summary>
        public Bounds Bounds
        {
            get { return GetLayout().GetEncapsulatingBounds(); }
        }
    }
}
