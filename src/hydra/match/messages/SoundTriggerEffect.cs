/*
 * JSON effect message carrying one sound effect name under the "soundFX" key.
 */
using core.data.JSON;

using hydra.match;

using JsonFx.Json;

namespace hydra.match.messages
{
	[SolnerexJsonEffect]
	public class SoundTriggerEffect : EffectMessage
	{
		[JsonName("soundFX")]
		public string SoundEffect;
	}
}
