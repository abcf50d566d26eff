/*
 * Reads a story node's StoryNodeChoices attribute and returns an empty array when the attribute
 * has no value, so callers never get null.
 */
using cardinal.src.stories.messages;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.src.stories.data {
public class StoryNodeChoicesData : DataComponent
	{
		private readonly IAttribute<StoryNodeChoice[]> attribute;

		public StoryNodeChoicesData (ReadOnlyAttributes attributes)
		{
			attribute = attributes.GetAttribute<StoryNodeChoice[]> (hydra.attributes.HydraAttributes.StoryNodeChoices);
		}

		public StoryNodeChoice[] AvailableChoices
		{
			get { return attribute.Value ?? new StoryNodeChoice[0]; }
		}
	}
}
