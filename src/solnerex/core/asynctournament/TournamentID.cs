using System;
using solnerex.core.ids;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// A distinct type keeps asynchronous tournament IDs apart from other ID kinds.
    /// </summary>
    public class TournamentID : TypedID<TournamentID>
    {
        public TournamentID(string id) : base(id) {}
        public TournamentID(Guid id) : base(id) {}
    }
}
