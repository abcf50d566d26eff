/*
 * Tag module that limits a prefab to platform interfaces held as a bit mask. It serializes as the
 * prefix plus the mask's integer value, its factory parses that form back, and it matches when the
 * mask shares any bit with the current platform value. Among interface tags, masks with fewer bits
 * sort first, then lower values.
 */
using System;
using UnityEngine;
using cardinal.src.platform;

namespace cardinal.src.prefabs.tagModules
{
    public class InterfaceTag : TagModule<InterfaceTag>
    {
        private const string PREFIX = "Interface:";
        public Interfaces Interfaces;

        /// <summary>
        /// The parameterless constructor sets every bit, so that tag matches whenever the current
        /// platform value is non-zero.
        /// </summary>
        public InterfaceTag() : this((Interfaces)~0) { }

        private InterfaceTag(Interfaces interfaces)
        {
            this.Interfaces = interfaces;
        }

        protected override int sortOrder
        {
            get
            {
                return 30;
            }
        }

        public override string Serialize()
        {
            // The mask is written as a signed int, so the all-bits mask serializes as -1, which
            // Int32.TryParse reads back to the same mask.
            return PREFIX + ((int)Interfaces).ToString();
        }

        public bool IsMatch()
        {
            return (new CardinalPlatformUtil().CurrentPlatform & (uint)Interfaces) != 0;
        }

        private uint getBitCount()
        {
            uint count = 0;

            // Each step clears the lowest set bit, so the loop runs once per set bit; for the mask
            // 0b1010 it runs twice.
            for (uint v = (uint)Interfaces; v != 0; v &= v - 1)
            {
                ++count;
            }

            return count;
        }

        public override int CompareSpecificity(InterfaceTag other)
        {
            int comparison = 0;

            // interfaces with fewer bits
            if (comparison == 0)
            {
                comparison = getBitCount().CompareTo(other.getBitCount());
            }

            // interfaces with a lower value
            if (comparison == 0)
            {
                // Equal bit counts fall back to the enum's own ordering, for example 0b0010 sorts
                // before 0b1000.
                comparison = this.Interfaces.CompareTo(other.Interfaces);
            }

            return comparison;
        }

        private class Factory : ModuleFactory<InterfaceTag>
        {
            public override bool TryParse(string value, out InterfaceTag module)
            {
                bool result = false;
                module = null;
                if (value != null && value.StartsWith(PREFIX))
                {
                    string stringValue = value.Substring(PREFIX.Length);
                    int intValue;

                    if (Int32.TryParse(stringValue, out intValue))
                    {
                        result = true;
                        module = new InterfaceTag((Interfaces)intValue);
                    }
                }

                return result;
            }
        }
    }
}
