/*
 * Closes the nearest parent FlatDialog when its click event fires; a missing dialog is logged at
 * Start.
 */
using UnityEngine;
using cardinal.src.dialogs;

namespace cardinal.src.ui
{
	class DialogItemCloseButton : MonoBehaviour
	{
		FlatDialog dialog;

		void Start()
		{
			dialog = GetComponentInParent<FlatDialog>();
			if (dialog == null)
			{
				Debug.LogError("Could not find FlatDialog for Close Button!", this);
			}
		}

		public void Event_OnClick()
		{
			dialog.Close();
		}
	}
}
