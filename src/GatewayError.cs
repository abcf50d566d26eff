/*
 * Network message event carrying a localizable reason from JSON 'reason'.
 */
using core.data.JSON;
using solnerex.core.localization;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class GatewayError : NetworkMessageEvent
{
    [JsonName("reason")]
    public LocalizableText Reason;
}
