using core.data.JSON;


namespace cardinal.src.match.messages.effects
{
    /// <summary>
    /// Names the effect that covers a card arriving through a portal; an empty name shows none.
    /// </summary>
    [SolnerexJsonEffectAttribute]
    public class PortalCardEffect : EffectMessage
    {
        [JsonFx.Json.JsonName( "vfxName" )]
        public string VfxName;
    }
}
