/*
 * Reads a nullable boolean attribute as a plain flag and adds the attribute's version to the
 * component's, so a change to either shows as a new version.
 */
using System;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.src.deck
{
    public class AutoNameData : VersionedDataComponent
    {
        private readonly ReadOnlyAttribute<bool?> attribute;

        public AutoNameData(ReadOnlyAttribute<bool?> attribute)
        {
            this.attribute = attribute;
        }

        public bool HasAutoName
        {
            get
            {
                var val = attribute.Value;
                // Null counts as false.
                return val.HasValue && val.Value;
            }
        }

        public override ulong Version
        {
            get
            {
                return base.Version + attribute.Version;
            }
        }
    }
}
