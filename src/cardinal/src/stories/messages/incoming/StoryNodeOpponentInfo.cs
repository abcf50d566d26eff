/*
 * JSON opponent data for a story node: a localized name, an image name, and a title that pairs
 * localized text with a rarity.
 */
using JsonFx.Json;
using hydra.enums;
using solnerex.core.deck;
using solnerex.core.localization;

namespace cardinal.src.stories.messages.incoming
{
	public class StoryNodeOpponentInfo
	{
		[JsonName("name")]
		public LocalizableText Name;
		[JsonName("title")]
		public StoryNodeOpponentTitle Title;
		[JsonName("image")]
		public string Image;
	}
	public class StoryNodeOpponentTitle
	{
		[JsonName("title")]
		public LocalizableText Name;
		[JsonName("rarity")]
		public Rarities Rarity;
	}
}
