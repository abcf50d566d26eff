/*
 * Network message carrying one string, serialized under the JSON key "key".
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class ArchetypesChecksumMatch : NetworkMessageEvent
{
    [JsonName("key")]
    public string key;
}
