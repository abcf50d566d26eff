/*
 * JSON dialog line: a speaker name and localized text.
 */
using JsonFx.Json;
using solnerex.core.localization;

namespace cardinal.src.stories.messages
{
	public class StoryNodeDialogDisplay
	{
		[JsonName("speaker")]
		public string Speaker;
		[JsonName("text")]
		public LocalizableText Text;
	}
}
