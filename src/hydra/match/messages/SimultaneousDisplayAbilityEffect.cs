using solnerex.core.match;
using cardinal.attributes;

namespace hydra.match.messages {
    /// <summary>
    /// Server effect showing the abilities of EntityID all at once, each with the targets and
    /// sounds at the same index.
    /// </summary>
    [core.data.JSON.SolnerexJsonEffect]
    public class SimultaneousDisplayAbilityEffect : EffectMessage {
        [JsonFx.Json.JsonName("entityID")]
        public EntityID EntityID;

        [JsonFx.Json.JsonName("targets")]
        public EntityListTargetResponse[] Targets;

        [JsonFx.Json.JsonName("abilityEffects")]
        public AbilityEffects[] AbilityEffects;

        [JsonFx.Json.JsonName("soundEffects")]
        public AbilitySoundEffects[] SoundEffects;
    }
}
