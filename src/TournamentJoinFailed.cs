/*
 * Network message event carrying a plain string reason rather than localizable text.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class TournamentJoinFailed : NetworkMessageEvent
{
    [JsonName("reason")]
    public String Reason;
}
