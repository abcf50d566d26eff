/*
 * Enables the Selectable only when the selected user has friend type Friend, so blocked users,
 * requesters or an empty selection leave it disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.social.data;
using solnerex.core.data;

namespace cardinal.src.social.ui
{
	public class SetInteractableFromSelectedFriend : VersionedSubscriber<SelectedData<Friend>>
	{
		[SerializeField]
		private Selectable selectable;

		protected override void dirtyUpdate()
		{
			selectable.interactable = (model.Selected != null && model.Selected.CurrentFriendType == Friend.FriendType.Friend);
		}
	}
}
