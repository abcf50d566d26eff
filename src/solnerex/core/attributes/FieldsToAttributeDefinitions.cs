using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace solnerex.core.attributes
{
    /// <summary>
    /// The definitions held in a set of static fields, looked up by key; fields that hold no
    /// definition are skipped, and an unknown key gives null.
    /// </summary>
    public class FieldsToAttributeDefinitions : IAttributeDefinitions
    {
        private readonly Dictionary<int, IAttributeDefinition> byKey = new Dictionary<int, IAttributeDefinition>();

        public FieldsToAttributeDefinitions(IEnumerable<FieldInfo> fields)
        {
            foreach (FieldInfo field in fields)
            {
                IAttributeDefinition definition = field.GetValue(null) as IAttributeDefinition;
                if (definition != null)
                    byKey[definition.Key] = definition;
            }
        }

        public IAttributeDefinition this[int key]
        {
            get
            {
                IAttributeDefinition definition;
                byKey.TryGetValue(key, out definition);
                return definition;
            }
        }

        public IEnumerator<IAttributeDefinition> GetEnumerator()
        {
            return byKey.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
