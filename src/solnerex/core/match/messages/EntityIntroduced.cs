namespace solnerex.core.match.messages {
    using solnerex.core.attributes;
    using JsonFx.Json;

    /// <summary>
    /// Names an added entity and gives its attributes.
    /// </summary>
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class EntityIntroduced : GameMessage
    {
        [JsonName("entityID")]
        public EntityID EntityID;

        [JsonName("entityName")]
        public string EntityName;

        [JsonName("attributeMap")]
        public MutableAttributes AttributeMap;
    }
}
