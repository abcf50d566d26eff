using core.data.JSON;
using solnerex.core.localization;
using JsonFx.Json;

/// <summary>
/// Message when authenticating to a game server has failed.
/// </summary>
[SolnerexJsonMessage(false)]
public class AuthenticationError : NetworkMessageEvent {

    /// <summary>
    /// Reason why the authentication has failed.
    /// </summary>
    [JsonName("reason")]
    public LocalizableText Reason;

    /// <summary>
    /// Parameterless constructor only; Reason is filled from the "reason" key after construction.
    /// </summary>
    public AuthenticationError()
        : base() {
    }
}
