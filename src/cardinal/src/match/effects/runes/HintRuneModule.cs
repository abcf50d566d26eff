/*
 * Rune glow module that lights only runes inside a box collider's world bounds. Intensity is flat,
 * or fades from the box's transform position toward its edges along x, along z, or along whichever
 * of the two the rune lies farther out on when both fades are on.
 */
using UnityEngine;

namespace cardinal.src.match.effects.runes {
    class HintRuneModule : RuneModule {
        [SerializeField] private BoxCollider collisionArea = null;
        [SerializeField] private float intensity = .5f;
        [SerializeField] private bool horizontalFadeOff = false;
        [SerializeField] private bool verticalFadeOff = false;
        [SerializeField] private int layer = 1;
        [SerializeField] private Color coreColor = new Color(0.47058824f, 0.4392157f, 0f, 0.5019608f);
        [SerializeField] private Color borderColor = new Color(0.75686276f, 1f, 0.2f, 0.5019608f);
        [SerializeField, Range(0,1)] private float speedLimitIn = .256f;
        [SerializeField, Range(0,.2f)] private float speedLimitOut = .01f;

        protected override float getIntensityForRune(Rune rune) {
            var intensity = 0f;
            // Runes outside the bounds get 0. Distances are measured from the collider's transform
            // position and divided by half the collider's size on that axis.
            if (collisionArea.bounds.Contains(rune.transform.position)) {
                // With both fades, the larger of the x and z offsets picks the axis, so equal-glow
                // lines follow the box's rectangle.
                if(horizontalFadeOff && verticalFadeOff) {
                    var xDistance = Mathf.Abs(collisionArea.transform.position.x - rune.transform.position.x);
                    var zDistance = Mathf.Abs(collisionArea.transform.position.z - rune.transform.position.z);

                    // Example: offsets x 1 and z 3 pick z, so only the z distance sets the fade.
                    if (zDistance > xDistance) {
                        intensity = (1 - Mathf.Clamp01(zDistance / (collisionArea.size.z / 2f))) * this.intensity;
                    } else {
                        intensity = (1 - Mathf.Clamp01(xDistance / (collisionArea.size.x / 2f))) * this.intensity;
                    }
                } else {
                    // With a single fade flag only its branch runs; the flat value applies only
                    // when neither flag is set.
                    if(horizontalFadeOff) {
                        var xDistance = Mathf.Abs(collisionArea.transform.position.x - rune.transform.position.x);
                        // Example: box size x 10 and a rune 2.5 from centre on x: 2.5 / 5 = 0.5,
                        // so the result is 0.5 times the configured intensity.
                        intensity = (1 - Mathf.Clamp01(xDistance / (collisionArea.size.x / 2f))) * this.intensity;
                    } 
                    if(verticalFadeOff) {
                        var zDistance = Mathf.Abs(collisionArea.transform.position.z - rune.transform.position.z);
                        intensity = (1 - Mathf.Clamp01(zDistance / (collisionArea.size.z / 2f))) * this.intensity;
                    } 
                    if(!verticalFadeOff && !horizontalFadeOff) {   
                        intensity = this.intensity;
                    }
                }
            }
            return intensity;
        }

        public override Color CoreColor { get { return coreColor; } }
        public override Color BorderColor { get { return borderColor; } }
        public override float SpeedLimitIn { get { return speedLimitIn; } }
        public override float SpeedLimitOut { get { return speedLimitOut; } }
        public override int Layer { get { return layer; } }
    }
}
