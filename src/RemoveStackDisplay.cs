/*
 * Effect message carrying one entity GUID read from JSON 'entityID'.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonEffect]
public class RemoveStackDisplay : EffectMessage
{
    [JsonName("entityID")]
    public Guid EntityID;
}
