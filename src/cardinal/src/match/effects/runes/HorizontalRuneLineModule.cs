/*
 * Rune glow module that lights runes near the world line at a fixed z, fading linearly to zero at
 * maxDistance and scaled by maxGlow.
 */
using UnityEngine;

namespace cardinal.src.match.effects.runes {
    class HorizontalRuneLineModule : RuneModule {
        [SerializeField] private float z = 0;
        [SerializeField] private float maxDistance = 20;
        [SerializeField, Range(0, 1)] private float maxGlow = .5f;
        [SerializeField] private int layer = 0;
        [SerializeField] private Color coreColor = new Color(0f, 0.29411766f, 0.47058824f, 0.5019608f);
        [SerializeField] private Color borderColor = new Color(0.2f, 0.36862746f, 1f, 0.5019608f);
        [SerializeField, Range(0,1)] private float speedLimitIn = .256f;
        [SerializeField, Range(0,.2f)] private float speedLimitOut = .01f;

        protected override float getIntensityForRune(Rune rune) {
            float distance = Mathf.Abs(rune.transform.position.z - z);
            
            // Example: maxDistance 20 and a rune 5 from the line: 1 - 0.25 = 0.75, times maxGlow
            // 0.5 gives 0.375. At 20 or more it returns 0, and with a maxDistance of 0 this check
            // never passes, so no division by zero occurs.
            if (distance < maxDistance) {
                return (1 - Mathf.Clamp01(distance / maxDistance))*maxGlow;
            } else {
                return 0;
            }
        }

        public override Color CoreColor { get { return coreColor; } }
        public override Color BorderColor { get { return borderColor; } }
        public override float SpeedLimitIn { get { return speedLimitIn; } }
        public override float SpeedLimitOut { get { return speedLimitOut; } }
        public override int Layer { get { return layer; } }
    }
}
