/*
 * Network message event giving a tournament entry's GUID and the list of its selected GUIDs.
 */
using System;
using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class TournamentDraftComplete : NetworkMessageEvent
{
    [JsonName("tournamentEntryID")]
    public Guid TournamentEntryID;

    [JsonName("selections")]
    public List<Guid> Selections;
}
