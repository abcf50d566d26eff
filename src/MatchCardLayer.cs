/*
 * Numbers the card layers of a match, from PlayAreas at 16 to Hint at 176, with MAX one above
 * Hint.
 */
using UnityEngine;

public enum MatchCardLayer {
    PlayAreas = 16,
    OverridePlayAreas = 24,
    Orientation = 32,
    PlayAreaAttachments = 48,
    PredictPlay = 64,
    GameplayEffects = 96,
    Present = 105,
    GameplayAnimation = 110,
    ClickAndDrag = 112,
    Arrows = 128,
    Dialog = 144,
    Zoom = 160,
    Hint = 176,

    MAX = 177,

    /// <summary>
    /// Declared after MAX but valued 108, so it sits between Present (105) and GameplayAnimation
    /// (110).
    /// </summary>
    UnderlayGameplayAnimation = 108, // predicted plays, just under GameplayAnimation
}
