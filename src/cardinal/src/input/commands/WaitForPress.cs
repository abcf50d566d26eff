/*
 * Command that completes when a touch gesture with exactly requiredPresses touches starts, or at
 * once on any mouse press. It listens to the gesture for that count, which marks success, and to
 * the gesture for one more touch, which clears it. The loop checks once per frame, so a larger
 * gesture arriving before the check cancels a pending success. All listeners are removed when the
 * wait ends.
 */
using System.Collections;
using cardinal.src.input;
using solnerex.core.input;
using solnerex.core.commands;
using solnerex.core.input.multitouch;
using solnerex.core.events;

namespace cardinal.src.input.commands {
	public class WaitForPress : Command {
		private readonly int requiredPresses;
		private bool waiting = false;
		private bool gestureValid = false;

		public WaitForPress(int requiredPresses) {
			this.requiredPresses = requiredPresses;
		}

		protected override IEnumerator execute() {
			var input = InputManager.Find();
			var touchInput = MultitouchInputManager.Find();
			var gesture = touchInput.GetGesture(requiredPresses);
			// For requiredPresses 2, a three-touch gesture starting after the two-touch one resets
			// gestureValid and keeps the command waiting.
			var tooFarGesture = touchInput.GetGesture(requiredPresses + 1);
			input.AddListener<PressStartedEvent>(handlePress);
			gesture.AddListener<GestureStartedEvent>(handleGoodGesture);
			tooFarGesture.AddListener<GestureStartedEvent>(handleBadGesture);
			waiting = true;

			// Exits when gestureValid is true; waiting becomes false only together with
			// gestureValid in the mouse path.
			while (waiting && !gestureValid) {
				yield return null;
			}

			input.RemoveListener<PressStartedEvent>(handlePress);
			gesture.RemoveListener<GestureStartedEvent>(handleGoodGesture);
			tooFarGesture.RemoveListener<GestureStartedEvent>(handleBadGesture);
		}

		private void handleGoodGesture(GestureStartedEvent evt) {
			gestureValid = true;
		}

		private void handleBadGesture(GestureStartedEvent evt) {
			gestureValid = false;
		}

		private void handlePress(PressStartedEvent evt) {
			if (evt.Press is MousePress) { //hack: treat a mouse press as valid but don't show the anim
				waiting = false;
				gestureValid = true;
			}
		}
	}
}
