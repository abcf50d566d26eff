using cardinal;
using cardinal.src.social.data;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social.ui
{
	/// <summary>
	/// Chooses which social pane opens by default. Pending friend requests take priority unless the
	/// player's status is DoNotDisturb.
	/// </summary>
	public class SocialButtonsAnchorController :
		VersionedSubscriber<ListLookup<FriendRequest>>
	{
		[SerializeField]
		private Toggle requestsDefaultToggle;
		[SerializeField]
		private Toggle friendsDefaultToggle;
		[SerializeField]
		private Toggle blockedDefaultToggle;

		private FriendsListsViewModel viewModel;
		private SocialStatusMonitor statusMonitor;

		private void Awake()
		{
			//
			// Check to see if we should alert the player about pending friend request during social status change
			//
			Finder.FindOrThrow(out statusMonitor);
		}

		protected override void dirtyUpdate()
		{
			//
			// If the social status has been changed and there are pending requests to look at, open the requests pane and skip the opening the friends pane
			//
			if (Finder.TryFind(out viewModel) && !viewModel.SocialPanePendingRequestsChecked && this.model.List.Count > 0 && statusMonitor.GetPlayerSocialStatus() != Friend.FriendPresenceStatus.DoNotDisturb)
			{
				requestsDefaultToggle.isOn = true;
			}
			else
			{
				friendsDefaultToggle.isOn = true;

				// viewModel may be null here when the Finder lookup above failed. In that case
				// only the friends toggle is set.
				if (viewModel != null)
				{
					//
					// Forcing each button to be toggled to give users a sense for what is selected.
					//
					requestsDefaultToggle.isOn = viewModel.GetListToggleState(getFriendsListIDForParent(requestsDefaultToggle));
					blockedDefaultToggle.isOn = viewModel.GetListToggleState(getFriendsListIDForParent(blockedDefaultToggle));
				}
			}
		}

		/// <summary>
		/// The list ID is the name of the toggle's parent object, so renaming that object in the
		/// scene changes the ID looked up.
		/// </summary>
		private string getFriendsListIDForParent(Toggle toggle)
		{
			return toggle.transform.parent.name;
		}

		/// <summary>
		/// Clears the selected friend only if the composition holds a SelectedData&lt;Friend&gt;.
		/// Otherwise it does nothing.
		/// </summary>
		public void ClearSelectedUserData()
		{
			var selectedData = model.Composition.GetOne<SelectedData<Friend>>();
			if (selectedData != null)
			{
				selectedData.Selected = null;
			}
		}
	}
}
