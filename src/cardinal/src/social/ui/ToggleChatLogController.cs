/*
 * Turns the assigned toggle off whenever this component is disabled, so the toggle reads off when
 * the object is shown again.
 */
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.social.ui
{
	//============================================================================	
	class ToggleChatLogController : MonoBehaviour
	{
		//============================================================================
		[SerializeField]
		UnityEngine.UI.Toggle button;

		//============================================================================
		void OnDisable()
		{
			button.isOn = false;
		}
	}
}
