/*
 * Three sound names read from JSON keys, for the initiation, projectile and resolution of an
 * ability.
 */
using JsonFx.Json;

using core.data.JSON;

namespace cardinal.attributes
{
	[SolnerexJsonEffectAttribute]
	public class AbilitySoundEffects : EffectMessage
	{
		[JsonName("initiation")]
		public string InitiationSound;

		[JsonName("projectile")]
		public string ProjectileSound;

		[JsonName("resolution")]
		public string ResolveSound;
	}
}
