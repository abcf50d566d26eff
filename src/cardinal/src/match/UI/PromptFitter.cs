using UnityEngine;

namespace cardinal.src.match.UI {
	/// <summary>
	/// Fits the prompt's box to its text, never wider than the horizontal maximum set last.
	/// </summary>
	public class PromptFitter : MonoBehaviour {
		private float maxHorizontal = float.MaxValue;

		public void SetMaxHorizontal( float width ) {
			maxHorizontal = width;
			var rectTransform = GetComponent< RectTransform >();
			if ( rectTransform.sizeDelta.x > maxHorizontal ) {
				rectTransform.sizeDelta = new Vector2( maxHorizontal, rectTransform.sizeDelta.y );
			}
		}
	}
}
