/*
 * Notification message carrying the array of fulfilled items.
 */
using core.data.JSON;
using solnerex.core.collection;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class ProductsFulfilled : NetworkNotificationMessage
{
    [JsonName("items")]
    public Item[] Items;
}
