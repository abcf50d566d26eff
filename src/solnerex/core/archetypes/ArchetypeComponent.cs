using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace solnerex.core.archetypes
{
    /// <summary>
    /// An archetype's ID and attributes. The factory puts it into a composition with the archetype's
    /// other data parts, so lookups on it reach those parts.
    /// </summary>
    public class ArchetypeComponent : AttributeDataComponent
    {
        private readonly ArchetypeID _ArchetypeID;
        private readonly MutableAttributes attributes;

        public ArchetypeComponent(ArchetypeID archetypeID, MutableAttributes attributes)
        {
            this._ArchetypeID = archetypeID;
            this.attributes = attributes;
        }

        public ArchetypeID ArchetypeID
        {
            get { return _ArchetypeID; }
        }

        public override IAttribute GetAttribute(int key)
        {
            return this.attributes.GetAttribute(key);
        }

        public override IAttribute<V> GetAttribute<V>(AttributeDefinition<V> definition)
        {
            return this.attributes.GetAttribute(definition);
        }

        public override IEnumerator<IAttribute> GetEnumerator()
        {
            return this.attributes.GetEnumerator();
        }

        public override string ToString()
        {
            return string.Format("ArchetypeComponent({0})", _ArchetypeID);
        }
    }
}
