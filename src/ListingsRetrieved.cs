/*
 * Network message event carrying the array of listings read from JSON 'listings'.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class ListingsRetrieved : NetworkMessageEvent
{
    [JsonName("listings")]
    public Listing[] Listings;
}
