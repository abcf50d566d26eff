/*
 * Rank contract exposing only whether the rank is a legend rank.
 */
using solnerex.core.ui.moz;
using hydra.enums;
using solnerex.core.ui;
using solnerex.core.localization;

namespace cardinal.src.ranked
{
    public interface IRank
    {
        bool IsLegend { get; }
    }
}
