using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.ui {
	/// <summary>
	/// A label whose changes can be animated: the text swells, takes its new value at the peak and
	/// settles back. Animating stays true until the swell has settled.
	/// </summary>
	public class AnimatedTextField : MonoBehaviour {
		[SerializeField]
		private Text label;
		[SerializeField]
		private float duration = 0.5f;
		[SerializeField]
		private float peakScale = 1.3f;

		public bool Animating { get; private set; }

		public void UpdateText(string text, bool animate) {
			if (!animate || !gameObject.activeInHierarchy) {
				label.text = text;
				return;
			}
			Animating = true;
			StartCoroutine(swell(text));
		}

		private IEnumerator swell(string text) {
			Vector3 baseScale = transform.localScale;
			float start = Time.time;
			bool swapped = false;
			float norm = 0f;
			while (norm < 1f) {
				norm = Mathf.Clamp01((Time.time - start) / duration);
				if (!swapped && norm >= 0.5f) {
					label.text = text;
					swapped = true;
				}
				// Up to the peak over the first half, back down over the second.
				float t = 1f - Mathf.Abs(norm * 2f - 1f);
				transform.localScale = baseScale * Mathf.Lerp(1f, peakScale, t);
				yield return null;
			}
			transform.localScale = baseScale;
			Animating = false;
		}
	}
}
