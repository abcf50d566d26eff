using core.data.JSON;
using solnerex.core.session;
using JsonFx.Json;

/// <summary>
/// Message when the gateway has queued the connection.
/// </summary>
[SolnerexJsonMessage(false)]
public class GatewayThrottled : NetworkMessageEvent {

    [JsonName("sessionID")]
    public SessionID SessionID;

    /// <summary>
    /// Position of this session in the gateway queue while the connection waits.
    /// </summary>
    [JsonName("positionInQueue")]
    public int PositionInQueue;

    [JsonName("waitTime")]
    public long WaitTime;
}
