/*
 * Tag module that limits a prefab to quality levels up to a setting, serialized as the prefix plus
 * the setting's integer value. It matches when Unity's current quality level index is at or below
 * that value, and lower settings sort first in specificity.
 */
using System;
using UnityEngine;
using hydra.enums;

namespace cardinal.src.prefabs.tagModules
{
    public class QualityTag : TagModule<QualityTag>
    {
        private const string PREFIX = "Quality:";
        public QualitySetting Quality;

        /// <summary>
        /// A tag built with the parameterless constructor uses High.
        /// </summary>
        public QualityTag() : this(QualitySetting.High) { }

        private QualityTag(QualitySetting quality)
        {
            this.Quality = quality;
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
            return PREFIX + EnumUtil.IntValue(Quality).ToString();
        }

        public bool IsMatch()
        {
            // For a setting with value 2, quality levels 0 to 2 match and level 3 does not.
            return QualitySettings.GetQualityLevel() <= (int)Quality;
        }

        public override int CompareSpecificity(QualityTag other)
        {
            return ((int)Quality).CompareTo((int)other.Quality);
        }

        private class Factory : ModuleFactory<QualityTag>
        {
            public override bool TryParse(string value, out QualityTag module)
            {
                bool result = false;
                module = null;
                if (value != null && value.StartsWith(PREFIX))
                {
                    string stringValue = value.Substring(PREFIX.Length);
                    int intValue;
                    QualitySetting setting;

                    // Both the integer parse and the enum conversion must succeed; a number
                    // outside the enum leaves the string unparsed.
                    if (Int32.TryParse(stringValue, out intValue) && EnumUtil.TryFromInt(intValue, out setting))
                    {
                        result = true;
                        module = new QualityTag(setting);
                    }
                }

                return result;
            }
        }
    }
}
