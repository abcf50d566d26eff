using System.Collections.Generic;
using cardinal.src.social.data;
using UnityEngine;

namespace cardinal.src.social
{
	/// <summary>
	/// What the social pane remembers while it is closed: which lists are open, where the list was
	/// scrolled to, and whether the notifications of the session start were shown.
	/// </summary>
	public class FriendsListsViewModel : MonoBehaviour
	{
		private readonly Dictionary<string, bool> listToggleStates = new Dictionary<string, bool>();

		// A vertical scrollbar at 1 shows the top of the list.
		private float listScrollPosition = 1f;

		public VersionedList<Friend> RecentFriends { get; } = new VersionedList<Friend>();

		public bool HasShownStartingNotifications { get; set; }

		public bool SocialPanePendingRequestsChecked { get; set; }

		/// <summary>
		/// A list the player never toggled is closed.
		/// </summary>
		public bool GetListToggleState(string friendsListID)
		{
			bool isOn;
			return listToggleStates.TryGetValue(friendsListID, out isOn) && isOn;
		}

		public void SetListToggleState(string friendsListID, bool isOn)
		{
			listToggleStates[friendsListID] = isOn;
		}

		public float GetListScrollPosition()
		{
			return listScrollPosition;
		}

		public void SetListScrollPosition(float position)
		{
			listScrollPosition = position;
		}
	}
}
