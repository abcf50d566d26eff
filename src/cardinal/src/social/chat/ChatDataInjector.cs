using UnityEngine;
using cardinal.src.social.data;
using solnerex.core.data.composition;
using solnerex.core.data.list;

namespace cardinal.src.social.chat
{
	/// <summary>
	/// Keeps the list of users the player has opened a private chat with on the chat pane's
	/// SubscriptionProvider; a user already listed is not added twice.
	/// </summary>
	[RequireComponent(typeof(SubscriptionProvider))]
	public class ChatDataInjector : MonoBehaviour
	{
		public void OnFriendAdded(Friend friend)
		{
			var provider = GetComponent<SubscriptionProvider>();
			if (provider.Data == null)
			{
				provider.Data = new DataComposition(new ListData<Friend>(new Friend[0]));
			}
			var chatUsers = provider.Data.GetOne<ListData<Friend>>().List;
			if (!chatUsers.Contains(friend))
			{
				chatUsers.Add(friend);
			}
		}
	}
}
