/*
 * Each time its InputField gains focus, sets the pivot of every active descendant RectTransform
 * except the field's own and those carrying a Text to (0.5, AdjustedCaretY). _previouslyFocused
 * makes this run once per focus gain. OnEnable resets it, so re-enabling while focused adjusts
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal
{
	[RequireComponent(typeof(InputField))]
	public class TextFieldCaretAdjuster : MonoBehaviour
	{
		private InputField input;
		public float AdjustedCaretY = 0.58f;
		private bool _previouslyFocused = false;

		void Start()
		{
			input = this.gameObject.GetComponent<InputField>();
		}
		private void OnEnable()
		{
			_previouslyFocused = false;
		}
		void Update()
		{
			if (!input.isFocused)
				_previouslyFocused = false;
			else if (!_previouslyFocused) {
				_previouslyFocused = true;

				RectTransform[] trans = GetComponentsInChildren<RectTransform>();

				foreach (RectTransform t in trans)
				{
					if (t == this.gameObject.GetComponent<RectTransform>())
					{
						continue;
					}

					if (t.gameObject.GetComponent<Text>() == null)
					{
						t.pivot = new Vector2(0.5f, AdjustedCaretY);
					}
				}
			}
		}
	}
}
