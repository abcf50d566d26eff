using UnityEngine;

namespace solnerex.core {
	public static class AnimationCurveUtil {
		/// <summary>
		/// The time of the curve's last key; zero for a curve without keys.
		/// </summary>
		public static float Duration(AnimationCurve curve) {
			return curve.length == 0 ? 0f : curve[curve.length - 1].time;
		}
	}
}
