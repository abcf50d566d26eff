namespace solnerex.core.match.effects
{
    using JsonFx.Json;
    using global::core.data.JSON;

    /// <summary>
    /// The attack of an attacker on a defender is over.
    /// </summary>
    [SolnerexJsonEffect]
    public class ClearAttackEffect : EffectMessage
    {
        [JsonName("attackerID")]
        public EntityID AttackerID;

        [JsonName("defenderID")]
        public EntityID DefenderID;
    }
}
