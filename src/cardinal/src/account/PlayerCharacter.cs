/*
 * Network message describing a player character: story, selected avatar, experience and highest
 * level, each read from the JSON key named in its attribute.
 */
using core.data.JSON;
using solnerex.core.account;
using solnerex.core.archetypes;
using solnerex.core.progression;
using JsonFx.Json;

namespace cardinal.src.account
{
	[SolnerexJsonMessage(false)]
	public class PlayerCharacter : NetworkMessageEvent
	{
		[JsonName("storyID")]
		public ScenarioID StoryID;

		[JsonName("selectedAvatar")]
		public ArchetypeID selectedAvatar;

		[JsonName("experience")]
		public int Experience;

		[JsonName("highestLevel")]
		public int HighestLevel;

	}
}
