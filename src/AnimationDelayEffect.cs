/*
 * Effect message that adds one integer duration, serialized under the JSON key duration.
 */
using JsonFx.Json;
using core.data.JSON;

[SolnerexJsonEffect]
public class AnimationDelayEffect : EffectMessage
{
	[JsonName("duration")]
	public int Duration;
}
