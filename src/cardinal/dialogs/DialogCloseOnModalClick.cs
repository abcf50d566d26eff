/*
 * Closes the sibling dialog when a modal click is routed to it through IModalClickHandler.
 * onClosing fires first, and clicks are ignored while this component is inactive or disabled.
 */
using cardinal.src.dialogs;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.dialogs
{
	[RequireComponent(typeof(FlatDialog))]
	public class DialogCloseOnModalClick : MonoBehaviour, IModalClickHandler
	{
		private FlatDialog dialog;

		[SerializeField]
		private UnityEvent onClosing = new UnityEvent();

		private void Awake()
		{
			this.GetComponentOrThrow(out dialog);
		}

		private void Start()
		{
		}

		void IModalClickHandler.ModalClicked()
		{
			if (isActiveAndEnabled)
			{
				onClosing.Invoke();
				dialog.Close();
			}
		}
	}
}
