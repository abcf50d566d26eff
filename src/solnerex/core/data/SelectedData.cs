using System;
using System.Collections.Generic;
using solnerex.core.data.composition;

namespace solnerex.core.data
{
    /// <summary>
    /// The one selected item of a composition, or null for no selection. A change raises the
    /// version and OnSelectionChanged.
    /// </summary>
    public class SelectedData<T> : VersionedDataComponent where T : class
    {
        public event Action<T> OnSelectionChanged;

        private T selected;

        public SelectedData(T initialSelection)
        {
            this.selected = initialSelection;
        }

        public T Selected
        {
            get { return selected; }
            set { setSelected(value); }
        }

        /// <summary>
        /// Selecting the current item again does nothing.
        /// </summary>
        protected virtual void setSelected(T value)
        {
            if (!EqualityComparer<T>.Default.Equals(selected, value))
            {
                selected = value;
                markDirty();
                if (OnSelectionChanged != null)
                    OnSelectionChanged(value);
            }
        }
    }
}
