using solnerex.core.match;

/// <summary>
/// Server effect: Source moves from its lane to another one.
/// </summary>
[core.data.JSON.SolnerexJsonEffect]
public class MoveToOtherLaneEffect : EffectMessage
{
	[JsonFx.Json.JsonName("source")]
	public EntityID Source;
}
