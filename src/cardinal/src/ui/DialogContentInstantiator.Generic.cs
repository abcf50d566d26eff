/*
 * Base for dialog content built from a selectable product list. A valid selection is stored in the
 * model and closes the dialog, and closing items report back through ItemClosed.
 */
using UnityEngine;
using cardinal.src.data;
using cardinal.src.dialogs;
using cardinal.ui;
using UnityEngine.Events;

namespace cardinal.src.ui
{
	[RequireComponent(typeof (FlatDialog))]
	public abstract class DialogContentInstantiator<T> : VersionedSubscriber<T>, IDialogContentInstantiator
		where T : SelectOneFromList<PrefabDataComponent<SelectableListItem>>
	{
		[SerializeField]
		private UnityEvent onAllItemsClosed = new UnityEvent();
		protected int instantiatedCount;

		protected void onSelected(int index)
		{
			// An index out of range leaves the selection unchanged, but the dialog still closes.
			if (index >= 0 && index < model.List.Count)
			{
				model.SelectedIndex = index;
			}
			
			GetComponent<FlatDialog>().Close();
		}

		public void ItemClosed()
		{
			instantiatedCount--;

			// Fires only when the count lands exactly on zero; subclasses must set
			// instantiatedCount to the number of items they create.
			if (instantiatedCount == 0)
			{
				onAllItemsClosed.Invoke();
			}
		}

		protected override void onDestroy()
		{
			onAllItemsClosed.RemoveAllListeners();
			base.onDestroy();
		}
	}
}
