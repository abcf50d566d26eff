using System;

using solnerex.core.ids;

using JsonFx.Json;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

namespace solnerex.core.match
{
    /// <summary>
    /// Typed identifier for games, created from a string or a Guid through the TypedID base.
    /// </summary>
    public class GameID : TypedID<GameID>
    {
        public GameID(string id) : base(id) { }
        public GameID(Guid id) : base(id) { }
    }
}
