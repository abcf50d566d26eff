using System;
using core.data.JSON;

namespace solnerex.core.guild
{
    /// <summary>
    /// Typed ID for the guild an account belongs to, serialized like a string.
    /// </summary>
    [Serializable, SerializedLike(typeof(string))]
    public class GuildID : solnerex.core.ids.TypedID<GuildID>
    {
        public GuildID(string id) : base(id) { }
        public GuildID(Guid id) : base(id) { }
    }
}
