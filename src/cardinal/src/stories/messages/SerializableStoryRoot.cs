/*
 * JSON entry for one story: its name, state and attributes.
 */
using JsonFx.Json;
using solnerex.core.attributes;

namespace cardinal.src.stories.messages
{
	public class SerializableStoryRoot
	{
		[JsonName("story")]
		public string Story;

		[JsonName("state")]
		public State State;

		[JsonName("attributes")]
		public ReadOnlyAttributes Attributes;
	}
}
