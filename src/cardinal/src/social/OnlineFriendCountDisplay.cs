/*
 * On each dirty update, counts the friends whose IsOnline is set and writes "online of total" into
 * a localized title. For 3 online friends out of 10, the format arguments are 3 and 10.
 */
using solnerex.core.data.list;
using solnerex.core.ui.ugui;
using cardinal.src.social.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
	public class OnlineFriendCountDisplay : VersionedSubscriber<ListData<Friend>>
	{
		[SerializeField]
		private Text label;

		protected override void dirtyUpdate()
		{
			int onlineFriends = 0;
			foreach (Friend item in base.model.List)
			{
				if (item.IsOnline)
				{
					onlineFriends++;
				}
			}
			label.text = string.Format(L.LT("social.friendslist.title"), onlineFriends, base.model.List.Count);
		}
	}
}
