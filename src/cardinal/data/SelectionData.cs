/*
 * Versioned data component holding one selected item. Assigning a different object, compared by
 * reference, calls dataChanged and then markDirty. Assigning the same reference again does
 * nothing.
 */
using solnerex.core.data.composition;

namespace cardinal.data
{
    public class SelectionData<T>: VersionedDataComponent
        where T: class
    {
        T selectedItem;

        public SelectionData(T initialSelection)
        { selectedItem = initialSelection; }

        public T SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                if (!ReferenceEquals(selectedItem, value))
                {
                    selectedItem = value;
                    dataChanged(value);
                    markDirty();
                }
            }
        }

        /// <summary>
        /// Hook for subclasses. It runs before markDirty and receives the new value, which may be
        /// null.
        /// </summary>
        protected virtual void dataChanged(T value)
        { }
    }
}
