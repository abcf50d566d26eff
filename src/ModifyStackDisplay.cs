/*
 * Effect message naming one entity and an array of target GUIDs.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonEffect]
public class ModifyStackDisplay : EffectMessage
{
    [JsonName("entityID")]
    public Guid EntityID;

    [JsonName("targets")]
    public Guid[] Targets;
}
