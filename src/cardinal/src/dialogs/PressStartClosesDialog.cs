/*
 * Closes the IDialog on the same GameObject on any frame where a press starts; Start throws if
 * either the dialog or the InputManager is absent.
 */
using UnityEngine;
using solnerex.core.input;
using solnerex.core;

namespace cardinal.src.dialogs {
	public class PressStartClosesDialog : MonoBehaviour {
		InputManager input;
		IDialog dialog;
		void Start () {
			GameObjectUtil.GetMonoInterfaceOrThrow(this, out dialog);
			Finder.FindOrThrow(out input);
		}

		void Update () {
			if (input.AnyPressStarted) dialog.Close();
		}
	}
}
