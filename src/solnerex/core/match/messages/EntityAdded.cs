namespace solnerex.core.match.messages {
    using solnerex.core.account;
    using JsonFx.Json;

    /// <summary>
    /// A new entity under its parent, owned by a player; its attributes follow in EntityIntroduced.
    /// </summary>
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class EntityAdded : GameMessage
    {
        [JsonName("entityID")]
        public EntityID EntityID;

        [JsonName("gameID")]
        public GameID GameID;

        [JsonName("owningPlayerID")]
        public AccountID OwningPlayerID;

        [JsonName("parentEntityID")]
        public EntityID ParentEntityID;
    }
}
