/*
 * Game message carrying one entity GUID from JSON 'entityID'.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class Shuffled : GameMessage
{
    [JsonName("entityID")]
    public Guid EntityID;
}
