/*
 * Effect message that carries a JSON "target" entity ID and a "keyword" string for a
 * gain-random-keyword effect.
 */
using core.data.JSON;


namespace cardinal.src.match.messages.effects
{
    [SolnerexJsonEffectAttribute]
    public class GainRandomKeywordEffect : EffectMessage
    {
        [JsonFx.Json.JsonName( "target" )]
        public solnerex.core.match.EntityID Target;

        [JsonFx.Json.JsonName( "keyword" )]
        public string Keyword;

    }
}
