/*
 * Reads and sets the selected friend on the subscribed SelectedData model; reading yields null
 * while no model is bound.
 */
using cardinal.src.social.data;
using solnerex.core.data;
using UnityEngine;

namespace cardinal.src.social
{
	public class SocialUserSelector : Subscriber<SelectedData<Friend>>
	{
		public Friend SelectedUser { get { return model == null ? null : model.Selected; } }

		public void SelectUser(Friend selectedUser)
		{
			model.Selected = selectedUser;
		}
	}
}
