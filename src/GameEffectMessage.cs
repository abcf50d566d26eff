/*
 * Effect message linking a source entity and its target entities with a nested effect message
 * under msg.
 */
using JsonFx.Json;
using core.data.JSON;
using solnerex.core.match;

[SolnerexJsonEffect]
public class GameEffectMessage : EffectMessage
{
	[JsonName("sourceID")]
	public EntityID SourceID;

	[JsonName("targets")]
	public EntityID[] Targets;

	[JsonName("msg")]
	public EffectMessage Msg;
}
