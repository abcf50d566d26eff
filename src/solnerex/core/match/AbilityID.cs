using solnerex.core.ids;
using System;

namespace solnerex.core.match
{
    /// <summary>
    /// Typed identifier for an ability an entity can use.
    /// </summary>
    public class AbilityID : TypedID<AbilityID>
    {
        public AbilityID(string id) : base(id) { }
        public AbilityID(Guid id) : base(id) { }
    }
}
