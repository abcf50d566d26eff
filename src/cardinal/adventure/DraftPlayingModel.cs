/*
 * Holds the adventure mode and an in-play map model built from the draft mode info.
 */
using solnerex.core.draft.serialization;

namespace cardinal.adventure
{
    public class DraftPlayingModel
    {
        public readonly AdventureModes Mode;
        public readonly AdventureMapModel Map;

        public DraftPlayingModel(AdventureModes mode, DraftModeInfo mapInfo, Playing playing)
        {
            Mode = mode;
            Map = new AdventureMapModel(mapInfo, true);
        }
    }
}
