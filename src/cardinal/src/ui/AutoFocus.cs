/*
 * On start, selects and activates the sibling InputField so it takes keyboard input at once; on
 * mobile platforms this happens only when onMobile is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui
{
	[RequireComponent(typeof(InputField))]
	public class AutoFocus : MonoBehaviour
	{
		[SerializeField]
		private bool onMobile = false;

		private void Start()
		{
			var input = GetComponent<InputField>();

			if (Application.isMobilePlatform == false || onMobile == true)
			{
				input.Select();
				input.ActivateInputField();
			}
		}
	}
}
