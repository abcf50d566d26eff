/*
 * Rune glow module that lights runes near the first active press on screen, fading linearly to
 * zero at maxDistance pixels and scaled by maxGlow. Once a press sample has a hit object, the glow
 * stays off until every press is released.
 */
using solnerex.core.input;
using UnityEngine;

namespace cardinal.src.match.effects.runes {
    class MouseCursorRuneModule : RuneModule {
        [SerializeField] private float maxDistance = 20;
        [SerializeField, Range(0, 1)] private float maxGlow = .5f;
        [SerializeField] private int layer = 0;
        [SerializeField] private Color coreColor = new Color(0f, 0.29411766f, 0.47058824f, 0.5019608f);
        [SerializeField] private Color borderColor = new Color(0.2f, 0.36862746f, 1f, 0.5019608f);
        [SerializeField, Range(0,1)] private float speedLimitIn = .256f;
        [SerializeField, Range(0,.2f)] private float speedLimitOut = .01f;

        private InputManager input;
        /// <summary>
        /// Latches on when the current press sample has a hit, and clears only on a call where no
        /// presses remain.
        /// </summary>
        private bool dragBroken = false;

        void Awake() {
            input = InputManager.Find();
        }

        protected override float getIntensityForRune(Rune rune) {
            if(input.Presses.Count > 0 && !dragBroken){
                var sample = input.Presses[0].Current;

                // This runs per rune: the first rune to see a hit latches the flag and gets 0, and
                // later runes skip straight to 0.
                if(sample.Hit != null)
                    dragBroken = true;
                else {
                    Vector2 cardPosition = Camera.main.WorldToScreenPoint(rune.transform.position);
                    Vector2 pressPos = input.Presses[0].Current.Position;
                    // Example: maxDistance 20 and a press 5 pixels away: 1 - 0.25 = 0.75, times
                    // maxGlow 0.5 gives 0.375.
                    float distance = Vector2.Distance(cardPosition, pressPos);
                    // Clamped, so this stays at zero past maxDistance pixels.
                    return Mathf.Max(0f, 1 - (distance / maxDistance))*maxGlow;
                }
            } else if(input.Presses.Count == 0 && dragBroken){
                dragBroken = false;
            }
            return 0;
        }

        public override Color CoreColor { get { return coreColor; } }
        public override Color BorderColor { get { return borderColor; } }
        public override float SpeedLimitIn { get { return speedLimitIn; } }
        public override float SpeedLimitOut { get { return speedLimitOut; } }
        public override int Layer { get { return layer; } }
    }
}
