/*
 * Dialog size presets with UNKNNOWN as the zero default; Large, Small, LargeWide and LargeTall
 * take 1 to 4, DeckInfo 11.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs {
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
