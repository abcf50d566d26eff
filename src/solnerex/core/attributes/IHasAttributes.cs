/*
 * A readable attribute set, looked up by numeric key or by typed definition.
 */
using System.Collections.Generic;

namespace solnerex.core.attributes
{
    public interface IHasAttributes : IEnumerable<IAttribute>
    {
        IAttribute GetAttribute(int key);

        IAttribute<V> GetAttribute<V>(AttributeDefinition<V> definition);
    }
}
