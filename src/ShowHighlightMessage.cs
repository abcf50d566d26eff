/*
 * JSON client action that carries only the key of the highlight to show.
 */
using core.data.JSON;
using solnerex.core.eventTriggers.clientActions;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class ShowHighlightMessage : ClientAction {
  [JsonName("key")]
  public string key;
}
