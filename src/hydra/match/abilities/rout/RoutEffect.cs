using solnerex.core.match;

namespace hydra.match.abilities.rout
{
    /// <summary>
    /// Server effect: Source is routed, moved off the board by an ability.
    /// </summary>
    [core.data.JSON.SolnerexJsonEffect]
    public class RoutEffect : EffectMessage {
            [JsonFx.Json.JsonName("source")]
            public EntityID Source;
    }
}
