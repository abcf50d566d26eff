/*
 * Models a pick-one list. The non-generic base lets dropdown code read options and validity
 * without the value type. The generic class copies the values and maps each one to a dropdown
 * option.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.account.creation
{
    public abstract class ACSelectOne : DataComponent, IValidatedData
    {
        /// <summary>
        /// Public and unclamped, so it may point outside the list; GetValue and Valid both
        /// range-check it.
        /// </summary>
        public int SelectedIndex;

        public abstract IEnumerable<Dropdown.OptionData> GetOptions();
        public abstract bool Valid { get; }
    }
    
    public abstract class ACSelectOne<T> : ACSelectOne
    {
        private readonly List<T> values;

        protected ACSelectOne(IEnumerable<T> values, int selectedIndex = 0)
        {
            this.values = new List<T>(values);
            SelectedIndex = selectedIndex;
        }
        
        public override IEnumerable<Dropdown.OptionData> GetOptions()
        {
            foreach (var value in values)
            {
                yield return valueToOption(value);
            }
        }

        public T GetValue()
        {
            // An out-of-range index gives default(T): with 3 values, index 3 or -1 returns default
            // rather than throwing.
            return (SelectedIndex < values.Count && SelectedIndex >= 0) ? values[SelectedIndex] : default(T);
        }

        protected abstract Dropdown.OptionData valueToOption(T value);

        public override bool Valid
        {
            // An empty list is always valid even though GetValue then returns default; otherwise
            // the index must lie in 0 to Count-1.
            get { return 0 == values.Count || (SelectedIndex < values.Count && !(SelectedIndex < 0)); }
        }
    }

}
