/*
 * Network message event carrying a salt string read from JSON 'salt'.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class DigestSalt : NetworkMessageEvent
{
    [JsonName("salt")]
    public string Salt;
}
