using JsonFx.Json;
using solnerex.core.achievements;
using solnerex.core.archetypes;
using solnerex.core.localization;

namespace cardinal.src.profile
{
	/// <summary>
	/// The avatar part of a profile, as received in JSON: name, portrait, level and active title.
	/// </summary>
	public class AvatarInfo
	{
		[JsonName("username")]
		public LocalizableText Username;
		[JsonName("portrait")]
		public ArchetypeID Portrait;
		[JsonName("experience")]
		public ExperienceInfo Experience;
		[JsonName("title")]
		public AchievementID Title;
	}
}
