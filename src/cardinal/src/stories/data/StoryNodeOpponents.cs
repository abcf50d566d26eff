/*
 * Holds the StoryNodeOpponentsInfo attribute, a map from opponent index to that opponent's info.
 * The attribute is fetched once from the attributes passed to the constructor.
 */
using System.Collections.Generic;
using cardinal.src.stories.messages.incoming;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.src.stories.data {
/// <summary>
/// The node's opponents' display data, by opponent index.
/// </summary>
public class StoryNodeOpponents : DataComponent
	{
		private readonly IAttribute<Dictionary<int, StoryNodeOpponentInfo>> attribute;

		public StoryNodeOpponents (ReadOnlyAttributes attributes)
		{
			attribute = attributes.GetAttribute<Dictionary<int, StoryNodeOpponentInfo>> (hydra.attributes.HydraAttributes.StoryNodeOpponentsInfo);
		}
	}
}
