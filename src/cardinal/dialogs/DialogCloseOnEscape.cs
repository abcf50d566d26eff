/*
 * Closes the dialog on this object when the "EscapePressed" notification fires. Start finds the
 * dialog and the notifier manager and registers the handler, OnDestroy unregisters it only if that
 * registration happened, and the handler invokes onClosing before Close.
 */
using cardinal.src.common;
using cardinal.src.dialogs;
using solnerex.core;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.dialogs
{
	[RequireComponent(typeof(FlatDialog))]
	public class DialogCloseOnEscape : MonoBehaviour
	{
		private IDialog dialog;

		private EventNotifierManager eventNotifierManager;

		[SerializeField]
		private UnityEvent onClosing = new UnityEvent();

		private bool registeredEscape;

		private void Start()
		{
			this.GetComponentOrThrow<IDialog>(out dialog);
			Finder.FindOrThrow(out eventNotifierManager);
			eventNotifierManager.Register("EscapePressed", 0, escapePressed);
			registeredEscape = true;
		}

		private void OnDestroy()
		{
			if (registeredEscape && eventNotifierManager != null)
			{
				eventNotifierManager.UnRegister("EscapePressed", 0, escapePressed);
				registeredEscape = false;
			}
		}

		/// <summary>
		/// Returns false while this component is inactive or the dialog is already closed or
		/// closing, so a repeated press does nothing. Returns true only after Close has been
		/// called.
		/// </summary>
		private bool escapePressed()
		{
			if (!isActiveAndEnabled)
			{
				return false;
			}
			switch (dialog.State)
			{
				case DialogState.CLOSED:
				case DialogState.Closing:
					return false;
			}
			onClosing.Invoke();
			dialog.Close();
			return true;
		}
	}
}
