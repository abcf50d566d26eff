using solnerex.core.match;

namespace hydra.match.effects
{
    /// <summary>
    /// Server effect for damage dealt to an entity by DamageSource; PreviousDamageForTurn is the
    /// damage already dealt this turn before this hit.
    /// </summary>
    [core.data.JSON.SolnerexJsonEffect]
    public class DamageEffect : EffectMessage
    {
        [JsonFx.Json.JsonName("entityID")]
        public EntityID EntityID;

        [JsonFx.Json.JsonName("damageSource")]
        public EntityID DamageSource;

        [JsonFx.Json.JsonName("damageAmount")]
        public int DamageAmount;

        [JsonFx.Json.JsonName("previousDamageForTurn")]
        public int PreviousDamageForTurn;
    }
}
