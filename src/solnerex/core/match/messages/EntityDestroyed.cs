/*
 * A game message carrying one entity's ID, sent in JSON as entityID.
 */
namespace solnerex.core.match.messages {
    using JsonFx.Json;

    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class EntityDestroyed : GameMessage
    {
        [JsonName("entityID")]
        public EntityID EntityID;
    }
}
