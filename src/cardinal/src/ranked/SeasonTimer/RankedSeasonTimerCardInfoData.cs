/*
 * A data component with no members beyond those of DataComponent.
 */
using solnerex.core.data.composition;

namespace cardinal.src.ranked.SeasonTimer
{
    class RankedSeasonTimerCardInfoData : DataComponent
    {
    }
}
