/*
 * JSON shapes for a full game-state snapshot: one root entity tree nested through Children, plus
 * the players' account IDs and the game's options.
 */
using System.Collections.Generic;

using core.data.JSON;

using solnerex.core.account;
using solnerex.core.attributes;

using JsonFx.Json;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

namespace solnerex.core.match.messages
{
    public class SerializedEntity
    {
        [JsonName("entityID")]
        public EntityID EntityID;

        [JsonName("parentID")]
        public EntityID ParentID;

        [JsonName("owningPlayerID")]
        public AccountID OwningPlayerID;

        [JsonName("entityName")]
        public string EntityName;

        [JsonName("attributes")]
        public MutableAttributes Attributes;

        [JsonName("children")]
        public SerializedEntity[] Children;

        /// <summary>
        /// Derived rather than sent: an entity counts as introduced exactly when its attributes
        /// were included in the snapshot.
        /// </summary>
        public bool Introduced
        {
            get { return Attributes != null; }
        }
    }

    [SolnerexJsonMessage(false)]
    public class SerializedGameState : GameMessage
    {
        [JsonName("entities")]
        public SerializedEntity Entities;

        [JsonName("playerAccounts")]
        public AccountID[] PlayerAccounts;

        [JsonName("gameOptions")]
        public Dictionary<string, string> GameOptions;
    }
}
