/*
 * Base data for a dropdown: an option list copied once into a read-only collection, plus a
 * selected index that stays in range, or is -1 when there are no options.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.data.composition;

namespace cardinal.narthex.data
{
    public abstract class DropdownData<T> : DataComponent
    {
        public readonly ReadOnlyCollection<T> Options;

        protected DropdownData(IEnumerable<T> options, int? selectedIndex = null)
        {
            Options = new List<T>(options).AsReadOnly();

            if (selectedIndex.HasValue)
            {
                // An explicit index is range-checked, so passing one with an empty option list
                // throws.
                SelectIndex(selectedIndex.Value);
            }
            else
            {
                // With no explicit index the first option is selected. For example, three options
                // give 0, while zero options give -1, which SelectedValue turns into default(T).
                SelectedIndex = Options.Count > 0 ? 0 : -1;
            }
        }

        public int SelectedIndex { get; private set; }

        public T SelectedValue { get { return SelectedIndex < 0 ? default(T) : Options[SelectedIndex]; } }

        public void SelectIndex(int index)
        {
            if (index < 0 || index > Options.Count - 1)
            {
                throw new ArgumentOutOfRangeException();
            }
            SelectedIndex = index;
        }
    }
}
