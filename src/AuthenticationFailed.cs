/*
 * Network message event holding the localizable reason read from JSON 'reason'.
 */
using core.data.JSON;
using solnerex.core.localization;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class AuthenticationFailed : NetworkMessageEvent
{
    [JsonName("reason")]
    public LocalizableText Reason;
}
