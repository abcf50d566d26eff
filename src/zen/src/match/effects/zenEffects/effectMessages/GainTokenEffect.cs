using solnerex.core.match;
using solnerex.core.match.commands;
using core.data.JSON;
using JsonFx.Json;

namespace zen.src.match.effects.zenEffects.effectMessages {

  /// <summary>
  /// Token effect message; source and target entity IDs come from the JSON keys source and target.
  /// </summary>
  [SolnerexJsonEffect]
  public class GainTokenEffect : EffectMessage {
    [JsonName("source")]
    public EntityID Source;
    [JsonName("target")]
    public EntityID Target;
  }
}
