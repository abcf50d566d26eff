using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
	/// <summary>
	/// The only reason this exists is to auto-activate the input field for the convenience of our players
	/// </summary>
	public class AddFriendDialogAnimController : SocialDialogAnimatorController 
	{
		[SerializeField]
		private InputField input;

		protected override void childOpenActions()
		{
			StartCoroutine(waitAFrameThenActivateInput());
		}

		IEnumerator waitAFrameThenActivateInput()
		{
			// Waits one frame before focusing the field, so the dialog has finished opening first.
			yield return null;
			input.ActivateInputField();
		}

		protected override void childCloseActions()
		{
			// Clears whatever was typed, so the dialog opens empty next time.
			input.text = string.Empty;
		}
	}
}
