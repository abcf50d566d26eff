using System.Collections.Generic;
using JsonFx.Json;
using solnerex.core.draft.serialization;

namespace cardinal.adventure
{
    /// <summary>
    /// A draft pick that offers whole class colour combinations instead of cards, one entry each.
    /// </summary>
    public class AdventureModeColorSelectionInfo : SerializableDraftSelectionInfo
    {
        [JsonName("externalChoices")]
        public List<AdventureModeColorSelectionStruct> externalChoices;
    }
}
