/*
 * Effect message holding a single entity GUID read from JSON 'entityID'.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonEffect]
public class WaitForTargetOffEffect : EffectMessage
{
    [JsonName("entityID")]
    public Guid EntityID;
}
