using solnerex.core.messages;
using solnerex.core.wargServer.resources;
using solnerex.core.data.versioned;
using solnerex.core.ui.moz;
using hydra.enums;
using solnerex.core.ui;
using cardinal.utils;
using solnerex.core.localization;

namespace cardinal.src.ranked
{
    /// <summary>
    /// Minimal rank view. IsLegend separates legend ranks from the others.
    /// </summary>
    public interface IRank
    {
        bool IsLegend { get; }
    }
}
