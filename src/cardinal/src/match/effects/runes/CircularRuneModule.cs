/*
 * Rune glow module that lights runes near a ring of radius targetDistance around a target object.
 * The glow fades linearly to zero over innerFalloff inside the ring and over outerFalloff outside
 * it, and is scaled by maxGlow. Colors, speed limits and layer come straight from serialized
 * fields.
 */
using UnityEngine;

namespace cardinal.src.match.effects.runes {
    class CircularRuneModule : RuneModule {
        [SerializeField] private GameObject targetPositon = null;
        [SerializeField] private float targetDistance = 20;
        [SerializeField, Range(0, 1)] private float maxGlow = .5f;
        [SerializeField, Range(0, 20)] private float innerFalloff = 5;
        [SerializeField, Range(0, 20)] private float outerFalloff = 5;
        [SerializeField] private int layer = 0;
        [SerializeField] private Color coreColor = new Color(0f, 0.29411766f, 0.47058824f, 0.5019608f);
        [SerializeField] private Color borderColor = new Color(0.2f, 0.36862746f, 1f, 0.5019608f);
        [SerializeField, Range(0, 1)] private float speedLimitIn = .256f;
        [SerializeField, Range(0, .2f)] private float speedLimitOut = .01f;

        protected override float getIntensityForRune(Rune rune) {
            var distance = Vector3.Distance(targetPositon.transform.position, rune.transform.position);
            var intensity = 0f;
            // Example: targetDistance 20, outerFalloff 5, rune 22 away: 2 / 5 = 0.4, so intensity
            // is 0.6, and with maxGlow 0.5 the result is 0.3. A rune 25 or more away gets 0.
            var distFromTarget = distance - targetDistance;
            // The sign picks the falloff: zero or above means on or outside the ring.
            if (distFromTarget >= 0) {
                intensity = Mathf.Abs(distFromTarget) / outerFalloff;
            } else {
                intensity = Mathf.Abs(distFromTarget) / innerFalloff;
            }
            intensity = 1 - Mathf.Clamp01(intensity);
            return intensity * maxGlow;
        }

        public override Color CoreColor { get { return coreColor; } }
        public override Color BorderColor { get { return borderColor; } }
        public override float SpeedLimitIn { get { return speedLimitIn; } }
        public override float SpeedLimitOut { get { return speedLimitOut; } }
        public override int Layer { get { return layer; } }
    }
}
