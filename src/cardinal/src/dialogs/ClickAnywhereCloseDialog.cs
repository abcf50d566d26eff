/*
 * Closes the assigned dialog when any press ends, then disables itself so the close happens only
 * once.
 */
using UnityEngine;

namespace cardinal.src.dialogs
{
	public class ClickAnywhereCloseDialog : MonoBehaviour
	{
		[SerializeField] private Dialog dialog = null;

		private solnerex.core.input.InputManager input;

		private void Start() { input = solnerex.core.input.InputManager.Find(); }

		private void Update()
		{
			if (input.AnyPressEnded)
			{
				dialog.Close();
				enabled = false;
			}
		}
	}
}
