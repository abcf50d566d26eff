/*
 * Effect message pairing an old and a new defender entity, each given by GUID.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonEffect]
public class SwapDefenderEffect : EffectMessage
{
    [JsonName("oldDefenderID")]
    public Guid OldDefenderID;

    [JsonName("newDefenderID")]
    public Guid NewDefenderID;
}
