/*
 * JSON choice on a story node: label text, a deck-selection flag and mechanics text.
 */
using JsonFx.Json;
using solnerex.core.localization;

namespace cardinal.src.stories.messages
{
	public class StoryNodeChoice
	{
		[JsonName("label")]
		public LocalizableText Label;
		[JsonName("selectDeck")]
		public bool SelectDeck;
		[JsonName("mechanics")]
		public LocalizableText NodeMechanics;
	}
}
