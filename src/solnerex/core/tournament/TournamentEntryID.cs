using System;
using solnerex.core.ids;

namespace solnerex.core.tournament
{
    /// <summary>
    /// Typed identifier for a tournament entry, made from a string or a Guid.
    /// </summary>
    public class TournamentEntryID : TypedID<TournamentEntryID>
    {
        public TournamentEntryID(string id) : base(id) {}
        public TournamentEntryID(Guid id) : base(id) {}
    }
}
