/*
 * Effect message naming one entity and its target GUIDs, shaped like ModifyStackDisplay.
 */
using System;
using core.data.JSON;
using JsonFx.Json;

[SolnerexJsonEffect]
public class PushStackDisplay : EffectMessage
{
    [JsonName("entityID")]
    public Guid EntityID;

    [JsonName("targets")]
    public Guid[] Targets;
}
