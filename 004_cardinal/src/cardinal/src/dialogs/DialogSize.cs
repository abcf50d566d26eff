using Cardinal.UI.Dialogs;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.scenes.managers;

namespace cardinal.src.dialogs {
    /// <summary>
    /// UNKNNOWN is zero, so an unset DialogSize reads as UNKNNOWN.
    /// </summary>
    public enum DialogSize {
        UNKNNOWN,
        Large, Small, LargeWide, LargeTall,
        LargeMax,
        SmallWide,
        SingleItem,
        DoubleItem,
        Scenario,
        GameModes,
        DeckInfo
    }
}
