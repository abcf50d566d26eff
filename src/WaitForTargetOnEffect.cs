/*
 * Effect message with the same single entity GUID field as WaitForTargetOffEffect.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonEffect]
public class WaitForTargetOnEffect : EffectMessage
{
    [JsonName("entityID")]
    public Guid EntityID;
}
