using core.data.JSON;
using solnerex.core.localization;
using JsonFx.Json;

/// <summary>
/// The server's notice to the player, shown as an alert.
/// </summary>
[SolnerexJsonMessage(false)]
public class SystemMessage : NetworkMessageEvent
{
    [JsonName("message")]
    public LocalizableText Message;
}
