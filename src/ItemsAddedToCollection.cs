/*
 * Message event carrying an array of collection items under "items".
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)] 
public class ItemsAddedToCollection : NetworkMessageEvent {
    [JsonName("items")]
    public solnerex.core.collection.Item[] Items;
}
