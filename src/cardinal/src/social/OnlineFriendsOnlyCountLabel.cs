/*
 * Counts the friends in the subscribed list whose IsOnline flag is set and writes that number into
 * the Text component on the same object whenever dirtyUpdate runs.
 */
using solnerex.core.data.list;
using solnerex.core.ui.ugui;
using cardinal.src.social.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
	[RequireComponent(typeof(Text))]
	public class OnlineFriendsOnlyCountLabel : VersionedSubscriber<ListData<Friend>>
	{
		protected override void dirtyUpdate()
		{
			// Shows only the number of online friends, with no total.
			int onlineFriends = 0;
			foreach (Friend item in base.model.List)
			{
				if (item.IsOnline)
				{
					onlineFriends++;
				}
			}
			// An empty list shows 0.
			GetComponent<Text>().text = onlineFriends.ToString();
		}
	}
}
