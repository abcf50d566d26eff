/*
 * Effect message whose only added payload is an entity GUID under the JSON key entityID.
 */
using System;
using JsonFx.Json;
using core.data.JSON;

[SolnerexJsonEffect]
public class BlinkEffect : EffectMessage
{
	[JsonName("entityID")]
	public Guid EntityID;
}
