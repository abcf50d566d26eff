/*
 * Network message event with a version string, the server time as a long, and a string-to-string
 * options map.
 */
using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class GrantedSession : NetworkMessageEvent
{
    [JsonName("version")]
    public string Version;

    [JsonName("serverTime")]
    public long ServerTime;

    [JsonName("options")]
    public Dictionary<string, string> Options;
}
