/*
 * Ties a gradient's CanvasGroup alpha to a scrollbar's value so the gradient shows only while
 * content lies beyond that edge; it is hidden whenever the bar is inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace cardinal.src.ui
{
	[RequireComponent(typeof(CanvasGroup))]
	internal class ScrollGradientHider : MonoBehaviour
	{
		[SerializeField]
		private Scrollbar bar = null;
		[SerializeField]
		private bool top = true;
		private CanvasGroup canvas = null;


		private void Start()
		{
			canvas = GetComponent<CanvasGroup>();
			bar.onValueChanged.AddListener(barValueChanged);
			barValueChanged(bar.value);
		}

		private void barValueChanged(float value)
		{
			if (bar.IsActive() && top)
			{
				// Multiplying by 20 reaches full opacity within 5% of the range: a value of 0.98
				// gives 0.02 × 20 = 0.4. Lerp clamps, so anything past 0.05 stays at 1.
				canvas.alpha = Mathf.Lerp(0, 1, (1f - value) * 20);
			}
			else if (bar.IsActive() && !top)
			{
				canvas.alpha = Mathf.Lerp(0, 1, (value) * 20);
			}
			else
			{
				canvas.alpha = 0;
			}
		}
	}
}
