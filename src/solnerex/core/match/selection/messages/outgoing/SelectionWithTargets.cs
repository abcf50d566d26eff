using System.Collections.Generic;
using System.Linq;
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.match;

namespace solnerex.core.match.selection.messages.outgoing
{
    /// <summary>
    /// Answers a selection: carries its game and counter back with the chosen entity and targets.
    /// A null entity answers with no selection.
    /// </summary>
    [SolnerexJsonMessage]
    public class SelectionWithTargets
    {
        [JsonName("gameID")]
        public GameID gameID;

        [JsonName("selection")]
        public EntityIDTargetResponses selection;

        [JsonName("counter")]
        public int counter;

        public SelectionWithTargets(SelectionMessage message, EntityID entityID, IEnumerable<TargetResponse> targetResponses)
        {
            if (entityID != null)
            {
                selection = new EntityIDTargetResponses
                {
                    entityID = entityID,
                    targetResponses = targetResponses == null ? new TargetResponse[0] : targetResponses.ToArray()
                };
            }
            gameID = message.GameID;
            counter = message.Counter;
        }
    }
}
