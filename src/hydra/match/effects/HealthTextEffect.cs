/*
 * JSON effect message naming the healed entity, the healing amount and the healing source.
 */
using System;
using core.data.JSON;
using solnerex.core.match;
using hydra.enums;
using JsonFx.Json;

namespace hydra.match.effects {
  [SolnerexJsonEffectAttribute]
  public class HealthTextEffect : EffectMessage {
    [JsonName("entityID")]
    public EntityID EntityID;
    [JsonName("healingAmount")]
    public Int32 HealingAmount;
    [JsonName("healingSource")]
    public EntityID HealingSource;
  }
}
