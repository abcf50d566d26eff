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
			int num = 0;
			foreach (Friend item in base.model.List)
			{
				if (item.IsOnline)
				{
					num++;
				}
			}
			GetComponent<Text>().text = num.ToString();
		}
	}
}
