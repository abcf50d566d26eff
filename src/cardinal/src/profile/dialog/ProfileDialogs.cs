using cardinal.src.dialogs;
using UnityEngine;

namespace cardinal.src.profile.dialog
{
	/// <summary>
	/// Holds the profile dialog set in the inspector.
	/// </summary>
	public class ProfileDialogs : MonoBehaviour
	{
		[SerializeField]
		private Dialog profileDialog;

		public Dialog ProfileDialog
		{
			get { return profileDialog; }
		}
	}
}
