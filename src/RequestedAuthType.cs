/*
 * Network message event listing the valid authentication types as strings.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class RequestedAuthType : NetworkMessageEvent
{
    [JsonName("validAuthTypes")]
    public string[] ValidAuthTypes;
}
