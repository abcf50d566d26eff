/*
 * Makes Tab act as submit on the given button, but only after the button has been selected since
 * an earlier frame.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;
namespace cardinal.src.util
{
	public class SubmitButtonOnTab : MonoBehaviour
	{
		[SerializeField]
		private Button button;

		private bool previouslySelected = false;
		private void Update()
		{
			if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == button.gameObject)
			{

				// On the first selected frame the flag is only set, so a Tab press in that same
				// frame doesn't submit.
				if (previouslySelected && Input.GetKeyDown(KeyCode.Tab))
				{
					var data = new BaseEventData(EventSystem.current);
					ExecuteEvents.Execute(button.gameObject, data, ExecuteEvents.submitHandler);
				}
				else
				{
					previouslySelected = true;
				}
			}
			else
			{
				previouslySelected = false;
			}
		}
	}
}
