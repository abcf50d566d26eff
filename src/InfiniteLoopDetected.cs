/*
 * Network message event naming a game by a plain Guid rather than a GameID.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class InfiniteLoopDetected : NetworkMessageEvent
{
    [JsonName("gameID")]
    public Guid GameID;
}
