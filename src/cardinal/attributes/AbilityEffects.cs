/*
 * Three effect names read from JSON keys, used when an ability is cast, projected and resolved.
 */
using JsonFx.Json;

using core.data.JSON;

namespace cardinal.attributes
{
	[SolnerexJsonEffectAttribute]
	public class AbilityEffects : EffectMessage
	{
		[JsonName( "sourceEffect" )]
		public string CastEffect;

		[JsonName( "projection" )]
		public string ProjectileEffect;

		[JsonName( "resolution" )]
		public string ResolveEffect;
	}
}
