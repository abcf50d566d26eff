/*
 * Network message event carrying a timestamp as a double read from JSON 'timestamp'.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class Pong : NetworkMessageEvent
{
    [JsonName("timestamp")]
    public double timestamp;
}
