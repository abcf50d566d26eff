/*
 * Enables the Selectable whenever any user is selected, whatever their friend type, and disables
 * it when the selection is null.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.data;
using cardinal.src.social.data;

namespace cardinal.src.social.ui
{
	public class SetInteractableFromSelectedUser : VersionedSubscriber<SelectedData<Friend>>
	{
		[SerializeField]
		private Selectable selectable;

		protected override void dirtyUpdate()
		{
			selectable.interactable = (model.Selected != null);
		}
	}
}
