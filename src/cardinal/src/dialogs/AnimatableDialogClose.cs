/*
 * Forwards a parameterless Close call to the assigned dialog.
 */
using UnityEngine;

namespace cardinal.src.dialogs
{
	public class AnimatableDialogClose : MonoBehaviour
	{
		[SerializeField]
		private Dialog dialog = null;

		public void Close()
		{
			dialog.Close();
		}
	}
}
