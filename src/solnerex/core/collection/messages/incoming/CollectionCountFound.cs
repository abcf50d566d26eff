/*
 * Message event carrying an array of CollectionCount entries under the JSON name
 * "collectionCountList".
 */
using core.data.JSON;
using solnerex.core.collection;
using JsonFx.Json;

namespace solnerex.core.collection.messages.incoming {
[SolnerexJsonMessage(false)]
public class CollectionCountFound : NetworkMessageEvent {
    [JsonName("collectionCountList")]

    public CollectionCount[] collectionCountList;
   }
}
