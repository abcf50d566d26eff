/*
 * Selection message read from JSON: OL from oL, a map from entity IDs to mulligan target
 * information, and a list of preselected entity IDs. MulliganTargetInformation adds no members to
 * TargetInformation.
 */
using System.Collections.Generic;
using solnerex.core.match;
using solnerex.core.match.selection.messages;

namespace hydra.match.messages
{
    [core.data.JSON.SolnerexJsonMessage(false)]
    public class HydraMultipleSimultaneousSelectionsRequired : SelectionMessage
    {
        [JsonFx.Json.JsonName("oL")]
        public int OL;

        [JsonFx.Json.JsonName("internalTargetMap")]
        public Dictionary<EntityID, MulliganTargetInformation> InternalTargetMap;

        [JsonFx.Json.JsonName("preselected")]
        public List<EntityID> Preselected;
    }

    public class MulliganTargetInformation : TargetInformation
    {
    }
}
