/*
 * Network message event for one tournament entry: current choice GUIDs, already drafted card
 * GUIDs, and integer choice number, pack size, pack number and pack count.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class TournamentDraftChoices : NetworkMessageEvent
{
    [JsonName("tournamentEntryID")]
    public Guid TournamentEntryID;

    [JsonName("choices")]
    public Guid[] Choices;

    [JsonName("draftedCards")]
    public Guid[] DraftedCards;

    [JsonName("choiceNumber")]
    public int ChoiceNumber;

    [JsonName("packSize")]
    public int PackSize;

    [JsonName("packNumber")]
    public int PackNumber;

    [JsonName("numPacks")]
    public int NumPacks;
}
