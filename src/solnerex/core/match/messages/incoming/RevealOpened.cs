/*
 * Game message carrying a reveal GUID and a map from entity IDs to their mutable attributes.
 */
namespace solnerex.core.match.messages.incoming {
    using System;
    using System.Collections.Generic;
    using solnerex.core.attributes;
    using JsonFx.Json;

    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class RevealOpened : GameMessage
    {
        [JsonName("revealID")]
        public Guid RevealID;

        /// <summary>
        /// Despite its name, this field holds a dictionary of attributes, not just IDs.
        /// </summary>
        [JsonName("entityIDs")]
        public Dictionary<EntityID, MutableAttributes> EntityIDs;
    }
}
