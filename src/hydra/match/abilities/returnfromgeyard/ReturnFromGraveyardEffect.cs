using solnerex.core.match;

namespace hydra.match.abilities.returnfromgeyard
{
    /// <summary>
    /// Server effect: Source returns from its graveyard (discard pile) by an ability.
    /// </summary>
    [core.data.JSON.SolnerexJsonEffect]
    public class ReturnFromGraveyardEffect : EffectMessage {
            [JsonFx.Json.JsonName("source")]
            public EntityID Source;
    }
}
