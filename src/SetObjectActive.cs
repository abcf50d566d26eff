/*
 * JSON game message that carries an object id and whether that object should be active.
 */
using core.data.JSON;
using solnerex.core.animation;
using JsonFx.Json;


[SolnerexJsonMessage(false)]
public class SetObjectActive : GameMessage {
  [JsonName("id")]
  public string id;
  [JsonName("active")]
  public bool active;
}
