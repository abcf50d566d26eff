/*
 * Plain class, not a NetworkMessageEvent, holding an untyped array read from JSON 'messages'.
 */
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class MessageBundleMessage
{
    [JsonName("messages")]
    public object[] messages;
}
