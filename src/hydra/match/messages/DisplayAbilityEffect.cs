using solnerex.core.match;
using cardinal.attributes;

namespace hydra.match.messages {
    /// <summary>
    /// Server effect showing the abilities of EntityID, each with the targets and sounds at the
    /// same index.
    /// </summary>
    [core.data.JSON.SolnerexJsonEffect]
    public class DisplayAbilityEffect : EffectMessage {
        [JsonFx.Json.JsonName("entityID")]
        public EntityID EntityID;

        [JsonFx.Json.JsonName("targets")]
        public EntityListTargetResponse[] Targets;

        [JsonFx.Json.JsonName("abilityEffects")]
        public AbilityEffects[] AbilityEffects;

        [JsonFx.Json.JsonName("soundEffects")]
        public AbilitySoundEffects[] AbilitySounds;
    }
}
