/*
 * Dialog data read by the countdown dialog and the card info panel. A null MonthlyCard means the
 * reward is unknown, PreviewPeriodStart dates its reveal, and ShowTutorials defaults to true.
 */
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.wargServer;

namespace cardinal.src.ranked.SeasonTimer
{
    class RankedSeasonTimerDialogData : DataComponent
    {
        public ArchetypeComponent MonthlyCard { get; set; }
        public bool ShowTutorials { get; private set; }
        public WargTime? PreviewPeriodStart { get; private set; }

        public RankedSeasonTimerDialogData(WargTime? previewPeriodStart, bool showTutorials = true)
        {
            PreviewPeriodStart = previewPeriodStart;
            ShowTutorials = showTutorials;
        }
    }
}
