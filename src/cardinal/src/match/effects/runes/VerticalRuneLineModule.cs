/*
 * Gives each rune a glow that falls off linearly with horizontal distance from a vertical line at
 * x and reaches zero at maxDistance. The overridden properties pass the serialized colors, speed
 * limits and layer to the base class.
 */
using UnityEngine;

namespace cardinal.src.match.effects.runes {

	class VerticalRuneLineModule : RuneModule {

		[SerializeField] float x = 0;
		[SerializeField] float maxDistance = 20;
		[SerializeField, Range(0, 1)] float maxGlow = 0.5f;
		[SerializeField] int layer = 0;

		[SerializeField] Color coreColor = new Color(0.0f, 0.294117647f, 0.470588235f, 0.501960784f);
		[SerializeField] Color borderColor = new Color(0.2f, 0.368627451f, 1.0f, 0.501960784f);

		[SerializeField, Range(0, 1)] float speedLimitIn = 0.256f;
		[SerializeField, Range(0, 0.2f)] float speedLimitOut = 0.01f;

		protected override float getIntensityForRune(Rune rune) {
			// Only the x offset counts, so the line spans every height.
			var dist = Mathf.Abs(rune.transform.position.x - x);
			if (dist < maxDistance) {
				// With defaults, dist 5 gives (1 - 5/20) * 0.5 = 0.375, and dist 0 gives the full
				// 0.5.
				return (1 - Mathf.Clamp01(dist / maxDistance)) * maxGlow;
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
