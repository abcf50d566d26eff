/*
 * Fades a modal backdrop image between hiddenColor and shownColor, and keeps the image object
 * inactive while it is hidden. Open and Close stop any running fade and start a new one toward
 * their color. Each scales fadeTime by the current alpha relative to shownColor's alpha, so a fade
 * reversed midway takes only the remaining share. The coroutine sets fadeState to Active or
 * Inactive on arrival, and the Active and Animating properties report that state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.dialogs
{
	public class DialogModal : MonoBehaviour
	{
		private enum FadeState
		{
			Active = 0,
			Inactive = 1,
			FadingIn = 2,
			FadingOut = 3
		}

		[SerializeField]
		private Image modalImage = null;

		[SerializeField]
		private float fadeTime = 0.25f;

		[SerializeField]
		private Color hiddenColor = Color.clear;

		[SerializeField]
		private Color shownColor = Color.black;

		[SerializeField]
		private Button button = null;

		public Button Button
		{
			get
			{
				return button;
			}
		}

		// modifications to Active at runtime are NOT allowed
		public bool Active
		{
			get
			{
				return fadeState == FadeState.Active || fadeState == FadeState.FadingIn;
			}
		}

		public bool Animating
		{
			get
			{
				return fadeState == FadeState.FadingIn || fadeState == FadeState.FadingOut;
			}
		}

		private FadeState fadeState = FadeState.Inactive;
		private Coroutine fadeRoutine;

		private void Awake()
		{
			modalImage.gameObject.SetActive(false);
		}

		public void Open()
		{
			if (fadeState == FadeState.FadingIn)
			{
				return;
			}

			// This is the current alpha as a share of the shown alpha. At an alpha of 0.25 out of
			// 1 with a fadeTime of 0.25, opening takes 0.75 × 0.25 = 0.1875 s and closing takes
			// 0.25 × 0.25 = 0.0625 s.
			float halfAlpha = modalImage.color.a / shownColor.a;
			setupFade(FadeState.FadingIn, shownColor, (1.0f - halfAlpha) * fadeTime);
		}

		public void Close()
		{
			if (fadeState == FadeState.FadingOut)
			{
				return;
			}

			float halfAlpha = modalImage.color.a / shownColor.a;
			setupFade(FadeState.FadingOut, hiddenColor, halfAlpha * fadeTime);
		}

		private void setupFade(FadeState state, Color targetColor, float duration)
		{
			fadeState = state;

			if (fadeRoutine != null)
			{
				StopCoroutine(fadeRoutine);
				fadeRoutine = null;
			}

			// A duration of zero or less, for example when opening at full shown alpha or when
			// fadeTime is 0, applies the end state at once without a coroutine.
			if (duration > 0.0f)
			{
				fadeRoutine = StartCoroutine(doFade(targetColor, duration));
			}
			else
			{
				modalImage.color = targetColor;
				modalImage.gameObject.SetActive(fadeState == FadeState.FadingIn);
				fadeState = state == FadeState.FadingIn ? FadeState.Active : FadeState.Inactive;
			}
		}

		private System.Collections.IEnumerator doFade(Color targetColor, float duration)
		{
			if (this.fadeState == FadeState.FadingOut || this.fadeState == FadeState.FadingIn)
			{
				yield return null;
			}

			if (fadeState == FadeState.FadingIn && !modalImage.gameObject.activeSelf)
			{
				modalImage.gameObject.SetActive(true);
			}

			float fadeBeginTime = Time.time;
			Color startColor = modalImage.color;
			// Color.Lerp clamps t to 1, so the color lands exactly on the target once duration has
			// passed, and the loop then ends.
			while (modalImage.color != targetColor)
			{
				modalImage.color = Color.Lerp(startColor, targetColor, (Time.time - fadeBeginTime) / duration);

				if (modalImage.color == targetColor)
				{
					if (this.fadeState == FadeState.FadingIn)
					{
						this.fadeState = FadeState.Active;
					}
					else if (this.fadeState == FadeState.FadingOut)
					{
						if (modalImage.gameObject.activeSelf)
						{
							modalImage.gameObject.SetActive(false);
						}

						this.fadeState = FadeState.Inactive;
					}
				}

				yield return null;
			}
		}
	}
}
