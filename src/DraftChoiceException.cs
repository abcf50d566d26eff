/*
 * Network message event naming one tournament entry by its GUID.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class DraftChoiceException : NetworkMessageEvent
{
    [JsonName("tournamentEntryID")]
    public Guid TournamentEntryID;
}
