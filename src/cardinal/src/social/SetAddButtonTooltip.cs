/*
 * Picks the add button's tooltip key with the same rule as the interactable check. Fewer than 150
 * friends plus pending requests gives the default key; otherwise the limit-reached key is used.
 */
using solnerex.core.data.list;
using solnerex.core.ui.ugui.tooltips;
using cardinal.src.social.data;
using UnityEngine;

namespace cardinal.src.social
{
	[RequireComponent(typeof(StringTooltipSource))]
	public class SetAddButtonTooltip : VersionedSubscriber<ListData<Friend>>
	{
		[SerializeField]
		private string defaultTooltip = "social.friends.buttons.add.tooltip";

		[SerializeField]
		private string maxFriendsTooltip = "social.addbutton.maxfriendslimitreached.tooltip";

		protected override void dirtyUpdate()
		{
			ListData<FriendRequest> data;
			if (!base.model.Composition.TryGetOne<ListData<FriendRequest>>(out data))
			{
				data = new ListData<FriendRequest>(null);
			}
			// At a combined 149 the default tooltip stays; at 150 it switches to the limit
			// tooltip.
			GetComponent<StringTooltipSource>().TooltipString = (base.model.List.Count + data.List.Count < 150) ? defaultTooltip : maxFriendsTooltip;
		}
	}
}
