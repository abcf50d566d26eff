using JetBrains.Annotations;

namespace solnerex.core.attributes
{
    public static class AttributeColorer
    {
        /// <summary>
        /// Determines the attribute state used by the appropriate attribute renderer
        /// to select an appropriate text color to display for the attribute
        /// </summary>
        /// <param name="attribute">
        /// An IAttribute whose state is to be determined
        /// </param>
        /// <returns>
        /// a member of State
        /// </returns>
        public static State GetState([CanBeNull] IAttribute<int?> attribute)
        {
            if (attribute == null)
            {
                return State.Normal;
            }

            // Missing values count as 0.
            int value = attribute.Value ?? 0;
            int originalValue = attribute.OriginalValue ?? 0;
            int modValue = attribute.ModValue ?? 0;

            // Value against original is checked first, and mod decides only when they are equal.
            // Example: original 3, value 2, mod 1 gives ValueLessThanBase.
            if (originalValue > value)
            {
                return State.ValueLessThanBase;
            }

            if (originalValue < value)
            {
                return State.ValueGreaterThanBase;
            }

            // Example: value and original both 5, mod -1 gives BaseLessThanOriginal.
            if (modValue < 0)
            {
                return State.BaseLessThanOriginal;
            }

            if (modValue > 0)
            {
                return State.BaseGreaterThanOriginal;
            }

            return State.Normal;
        }

        public enum State
        {
            Normal = 0,
            BaseGreaterThanOriginal = 1,
            BaseLessThanOriginal = 2,
            ValueLessThanBase = 3,
            ValueGreaterThanBase = 4,

            // The names the renderers use: a value moved from its base is the plain change (up or
            // down); a base moved from its original is the change from data (the mixed ones).
            Positive = ValueGreaterThanBase,
            Negative = ValueLessThanBase,
            PositiveFromData = BaseGreaterThanOriginal,
            NegativeFromData = BaseLessThanOriginal,
            ModUp = ValueGreaterThanBase,
            ModDown = ValueLessThanBase,
            ModUpDown = BaseGreaterThanOriginal,
            ModDownUp = BaseLessThanOriginal,
            ModifiedUp = ValueGreaterThanBase,
            ModifiedDown = ValueLessThanBase,
            Overridden = BaseGreaterThanOriginal,
            Disabled = BaseLessThanOriginal
        }
    }
}
