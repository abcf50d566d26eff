/*
 * True when Back is released this frame and no dialog is open.
 */
using UnityEngine;

using solnerex.core;

using cardinal.src.dialogs;

namespace cardinal.src.util {
	public static class InputUtil {
		public static bool IsBackPressedAndValid() {
			return Input.GetButtonUp("Back") && !Finder.FindOrThrow<DialogLocator>().DialogOpen;
		}
	}
}
