/*
 * Visual settings for a rune effect: core and border colors, in and out speed limits, a layer and
 * a per-rune intensity.
 */
using cardinal.src.match;
using UnityEngine;

namespace cardinal.src.match.effects.runes {
    public interface IRuneModule {
        Color CoreColor { get; }
        Color BorderColor { get; }

        float SpeedLimitIn { get; }

        float SpeedLimitOut { get; }

        int Layer { get; }

        float GetIntensityForRune(Rune rune);
    }
}
