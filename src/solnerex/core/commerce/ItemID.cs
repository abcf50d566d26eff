/*
 * Typed identifier for commerce items, built from either a string or a Guid.
 */
using System;
using solnerex.core.ids;
using solnerex.core.match;

namespace solnerex.core.commerce
{
    public class ItemID : TypedID<ItemID>
    {
        public ItemID(string id) : base(id) { }
        public ItemID(Guid id) : base(id) { }
    }
}
