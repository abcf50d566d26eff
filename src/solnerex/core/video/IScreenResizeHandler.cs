/*
 * Internal contract run around a screen resize: a coroutine before it and a call after it.
 */
using System.Collections;

namespace solnerex.core.video {
	internal interface IScreenResizeHandler {
		IEnumerator PreScreenResize();
		void PostScreenResize();
	}
}
