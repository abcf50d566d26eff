/*
 * While the pack-store tutorial is showing, turns off the dialog's DialogCloseOnModalClick and
 * DialogCloseOnEscape components if they are present.
 */
using cardinal.dialogs;
using cardinal.src.dialogs;
using cardinal.src.tutorials;
using solnerex.core;
using UnityEngine;

namespace cardinal.store.ui
{
	[RequireComponent(typeof(FlatDialog))]
	public class PreventCloseIfStoreTutorial : MonoBehaviour
	{
		private FlatDialog dialog;

		private void Start()
		{
			GameObjectUtil.GetComponentOrThrow(this, out dialog);

			StoreTutorial tut;
			// Checked once at Start, and this class never turns the components back on.
			if (Finder.TryFind(out tut) && tut.ShowingPackStoreTutorial)
			{
				var closeOnModalClick = GetComponent<DialogCloseOnModalClick>();
				if (closeOnModalClick != null)
				{
					closeOnModalClick.enabled = false;
				}

				var bg = GetComponent<DialogCloseOnEscape>();
				if (bg != null)
				{
					bg.enabled = false;
				}
			}
		}
	}
}
