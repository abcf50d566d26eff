using System;
using solnerex.core.ids;

namespace solnerex.core.guild {

    /// <summary>
    /// The server's ID of a guild; a distinct type keeps it apart from other ID kinds.
    /// </summary>
    public class GuildID : TypedID<GuildID> {
        public GuildID(string id) : base(id) {}
        public GuildID(Guid id) : base(id) {}
    }
}
