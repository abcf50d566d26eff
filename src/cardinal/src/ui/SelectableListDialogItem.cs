/*
 * List item inside a FlatDialog. It forwards the dialog's close request to its own closeRequested
 * event and tells the dialog's content instantiator when it has finished closing, which drives
 * that instantiator's ItemClosed count.
 */
using UnityEngine;
using UnityEngine.Events;
using cardinal.src.dialogs;
using cardinal.ui;

namespace cardinal.src.ui
{
	internal class SelectableListDialogItem : data.SelectableListItem
	{
		[SerializeField]
		private RectTransform doinkerRoot;
		[SerializeField]
		private UnityEvent closeRequested;

		private FlatDialog parentDialog;

		public RectTransform DoinkerRoot { get { return doinkerRoot; } }
		private UnityEvent CloseRequested { get { return closeRequested; } }

		protected override void initialize()
		{
			parentDialog = GetComponentInParent<FlatDialog>();
			if (parentDialog != null)
			{
				parentDialog.CloseRequest.AddListener(CloseRequested.Invoke);
			}
		}

		private void OnDisable()
		{
			if (parentDialog != null)
			{
				// The same event's Invoke is passed as in initialize, so this removes the listener
				// that was added; every listener on the item's own event is then dropped.
				parentDialog.CloseRequest.RemoveListener(CloseRequested.Invoke);
			}

			closeRequested.RemoveAllListeners();
		}

		public void Event_OnFinishedClosing()
		{
			GameObjectUtil.GetMonoInterfaceOrThrow<IDialogContentInstantiator>(parentDialog).ItemClosed();
		}

		public void Event_RequestDialogClose()
		{
			if (parentDialog != null)
			{
				parentDialog.Close();
			}
		}
	}
}
