/*
 * Typed identifier for story nodes, constructible from either a string or a Guid.
 */
using System;
using solnerex.core.data.readonlyWrappers;
using solnerex.core.ids;

namespace cardinal.src.stories
{
    public class StoryNodeID : TypedID<StoryNodeID>
    {
        public StoryNodeID(string id) : base(id)
        {
        }

        public StoryNodeID(Guid id) : base(id)
        {
        }
    }
}
