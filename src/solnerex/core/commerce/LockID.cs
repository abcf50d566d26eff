/*
 * Typed lock identifier, built from either a string or a Guid.
 */
using System;
using solnerex.core.ids;

namespace solnerex.core.commerce
{
    public class LockID : TypedID<LockID>
    {
        public LockID(string id) : base(id) { }
        public LockID(Guid id) : base(id) { }
    }
}
