/*
 * JSON effect message naming a source entity, the player targets, and the ability visual and sound
 * effects to display, with the JSON keys set by JsonName.
 */
using core.data.JSON;
using solnerex.core.match;

using JsonFx.Json;

using cardinal.attributes;

namespace cardinal.src.match.messages
{
	[SolnerexJsonEffect]
	public class DisplayPlayerAbilityEffect : EffectMessage
	{
		[JsonName("entityID")]
		public EntityID EntityID;

		[JsonName("players")]
		public EntityListTargetResponse[] Players;

		[JsonName("abilityEffects")]
		public AbilityEffects[] AbilityEffects;

		[JsonName("soundEffects")]
		public AbilitySoundEffects[] AbilitySoundFX;
	}
}
