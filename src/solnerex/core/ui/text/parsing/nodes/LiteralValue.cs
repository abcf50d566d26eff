/*
 * Holds one string and answers every typed question by parsing it on each call: numbers with
 * invariant culture, booleans with bool.TryParse, and equality by number first, then boolean, then
 * ordinal text.
 */
using System;
using System.Collections;
using System.Globalization;

namespace solnerex.core.ui.text.parsing.nodes
{
    /// <summary>
    /// A value written as text: a number, "true"/"false", any other string, or null.
    /// </summary>
    public class LiteralValue : IValueNode
    {
        private readonly string value;

        public LiteralValue(string value)
        {
            this.value = value;
        }

        public bool IsNull()
        {
            return value == null;
        }

        public bool IsBoolean()
        {
            bool b;
            return bool.TryParse(value, out b);
        }

        public bool IsNumeric()
        {
            float f;
            // Uses invariant culture with NumberStyles.Float: "1.5" and "1e3" are numeric, "1,5"
            // is not.
            return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
        }

        public float GetAsNumeric()
        {
            float f;
            // Text that is not a number counts as 0, so in an expression "a - 1" is -1.
            return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
        }

        public string GetAsString()
        {
            return value;
        }

        public IEnumerable GetAsArray()
        {
            return value == null ? new string[0] : new[] { value };
        }

        /// <summary>
        /// Booleans read as themselves, numbers as non-zero, other strings as non-empty.
        /// </summary>
        public bool GetAsBoolean()
        {
            if (IsNull())
            {
                return false;
            }
            // Booleans are checked before numbers. "0" reads false, "abc" true and "" false.
            if (IsBoolean())
            {
                return bool.Parse(value);
            }
            return IsNumeric() ? GetAsNumeric() != 0f : value.Length > 0;
        }

        /// <summary>
        /// Two numbers compare by value, anything else by its text.
        /// </summary>
        public bool EquateWith(IExpressionNode otherNode)
        {
            IValueNode other = otherNode as IValueNode;
            if (other == null)
            {
                // A node that is not a value is matched by truth, and a null node is never equal.
                return otherNode != null && GetAsBoolean() == otherNode.GetAsBoolean();
            }
            // Numbers compare as floats, so "1" equals "1.0". Two null texts fall through to the
            // ordinal check and are equal.
            if (IsNumeric() && other.IsNumeric())
            {
                return GetAsNumeric() == other.GetAsNumeric();
            }
            if (IsBoolean() && other.IsBoolean())
            {
                return GetAsBoolean() == other.GetAsBoolean();
            }
            return string.Equals(value, other.GetAsString(), StringComparison.Ordinal);
        }
    }
}
