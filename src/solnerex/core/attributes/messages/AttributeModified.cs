namespace solnerex.core.attributes.messages {
    using solnerex.core.attributes;
    using solnerex.core.match;
    using JsonFx.Json;

    /// <summary>
    /// One attribute of an entity took a new value.
    /// </summary>
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class AttributeModified : GameMessage
    {
        [JsonName("entityID")]
        public EntityID EntityID;

        [JsonName("attribute")]
        public IAttribute Attribute;
    }
}
