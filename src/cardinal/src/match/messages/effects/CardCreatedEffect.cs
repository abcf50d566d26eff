using solnerex.core.match;

namespace cardinal.src.match.messages.effects
{
    /// <summary>
    /// Server effect: EntityID was created by an ability of Source, from which it is shown coming.
    /// </summary>
    [core.data.JSON.SolnerexJsonEffect]
    public class CardCreatedEffect : EffectMessage
    {
        [JsonFx.Json.JsonName( "entityID" )]
        public EntityID EntityID;

        [JsonFx.Json.JsonName( "source" )]
        public EntityID Source;
    }
}
