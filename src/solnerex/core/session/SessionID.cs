/*
 * Typed session identifier built from a string or a Guid.
 */
using System;
using solnerex.core.ids;

namespace solnerex.core.session
{
    public class SessionID : TypedID<SessionID>
    {
        public SessionID(string id) : base(id) {}
        public SessionID(Guid id) : base(id) {}
    }
}
