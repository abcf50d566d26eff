using System.Collections.Generic;

namespace solnerex.core.attributes
{
    /// <summary>
    /// The definitions of one game, looked up by key; an unknown key gives null.
    /// </summary>
    public interface IAttributeDefinitions : IEnumerable<IAttributeDefinition>
    {
        IAttributeDefinition this[int key] { get; }
    }
}
