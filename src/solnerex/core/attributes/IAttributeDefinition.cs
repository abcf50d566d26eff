/*
 * One attribute kind: its key, value type, and factories for blank or filled attributes.
 */
using System;

namespace solnerex.core.attributes
{
    public interface IAttributeDefinition
    {
        int Key { get; }

        Type ValueType { get; }

        IMutableAttribute Factory();

        IMutableAttribute Factory(object value, object originalValue, object modValue);
    }
}
