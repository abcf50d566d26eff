/*
 * Sets Activated once a hover or a selection has lasted longer than mouseDelay seconds. The
 * pointer and select handlers only record state. Each frame, Update derives the hover start,
 * checks both timers and recomputes Activated, which is also false while the component is disabled
 * or its object is inactive in the hierarchy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using solnerex.core.input;

namespace cardinal.src.ui
{
	public class ActiveOnMouseOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		private bool show = false;
		
		[SerializeField]
		private float mouseDelay = 0.5f;
		private float mouseStart = float.NaN;
		private bool cursorOver = false;
		
		public bool Activated { get; private set; }
		
		private float selectedTime = float.NaN;
		
		private InputManager input;
		void Start() {
			input = InputManager.Find();
		}
		
		void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
		{
			cursorOver = true;
		}
		
		void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
		{
			cursorOver = false;
		}

		void ISelectHandler.OnSelect(BaseEventData eventData)
		{
			selectedTime = Time.time;
		}
		
		void IDeselectHandler.OnDeselect(BaseEventData eventData)
		{
			selectedTime = float.NaN;
		}
		
		void Update () {
			
			// Hover timing runs only while no input presses are active; any press resets it to
			// NaN, so the delay starts again after release.
			if (cursorOver && input.Presses.Count == 0) {
				if (float.IsNaN(mouseStart)) {
					mouseStart = Time.time;
				}
			} else {
				mouseStart = float.NaN;
			}
			
			show = false;
			// Example: selected at 10.0 s with a 0.5 s delay, so it shows after 10.5 s.
			if (!float.IsNaN(selectedTime) && Time.time > selectedTime + mouseDelay) {
				show = true;
			} else if (!float.IsNaN(mouseStart)) {
				if (Time.time > mouseStart + mouseDelay) {
					show = true;
				}
			}

			updateTooltip();
		}

		private void updateTooltip()
		{
			Activated = enabled && gameObject.activeInHierarchy && show;
		}
	}
}
