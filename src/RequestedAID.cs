/*
 * Message event carrying an account Guid, which is nullable and so may be absent.
 */
using System;
using core.data.JSON;
using solnerex.core.archetypes;
using JsonFx.Json;


[SolnerexJsonMessage(false)] 
public class RequestedAID : NetworkMessageEvent
{
    [JsonName("accountID")]
    public System.Guid? AccountID;
}
