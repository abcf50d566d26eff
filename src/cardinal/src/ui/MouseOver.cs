/*
 * Tracks whether the mouse is over a transform, which defaults to this one. Each time that state
 * flips it dispatches a Changed event carrying this component.
 */
using UnityEngine;
using solnerex.core.events;
using solnerex.core.input;

namespace cardinal.src.ui {
	class MouseOver : MonoBehaviour {

		[SerializeField]
		private Transform listenToTransform;

		private InputManager input;

		public bool IsOver {get; private set;}

		public class Changed : SOLNEREXEvent {
			public readonly MouseOver MouseOver;

			public Changed(MouseOver mouseOver) {
				MouseOver = mouseOver;
			}
		}

		private void Awake() {
			this.input = InputManager.Find();
			this.IsOver = false;

			if( this.listenToTransform == null ) {
				this.listenToTransform = this.transform;
			}
		}

		private void Update() {
			bool isNowOver = input.IsMouseOver( this.listenToTransform );
			// IsOver starts false, so a mouse that is already over the transform fires Changed on
			// the first Update.
			if( this.IsOver != isNowOver ) {
				this.IsOver = isNowOver;
				this.DispatchEvent( new Changed( this ) );
			}
		}
	}
}
