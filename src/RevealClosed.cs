/*
 * Game message carrying a reveal GUID read from JSON 'revealID'.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class RevealClosed : GameMessage
{
    [JsonName("revealID")]
    public Guid RevealID;
}
