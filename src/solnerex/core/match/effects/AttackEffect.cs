namespace solnerex.core.match.effects
{
    using JsonFx.Json;
    using global::core.data.JSON;

    /// <summary>
    /// An attacker starts its attack on a defender.
    /// </summary>
    [SolnerexJsonEffect]
    public class AttackEffect : EffectMessage
    {
        [JsonName("attackerID")]
        public EntityID AttackerID;

        [JsonName("defenderID")]
        public EntityID DefenderID;
    }
}
