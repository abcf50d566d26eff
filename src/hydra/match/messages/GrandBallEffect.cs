/*
 * JSON effect message whose "playerID" value fills the field EntityID, alongside a list of pile
 * IDs.
 */
using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.match;
using hydra.enums;
using JsonFx.Json;

namespace hydra.match.messages {
  [SolnerexJsonEffectAttribute]
  public class GrandBallEffect : EffectMessage {
    [JsonName("playerID")]
    public EntityID EntityID;
    [JsonName("dancingPiles")]
    public List<EntityID> DancingPiles;

    public GrandBallEffect() {
    }

  }
}
