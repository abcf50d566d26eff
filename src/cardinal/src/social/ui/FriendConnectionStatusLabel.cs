/*
 * On each dirty update, sets the attached Text to the localized connection-status label that
 * SocialUtil picks from the friend's presence and rich status.
 */
using solnerex.core.ui.ugui;
using cardinal.src.social.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social.ui
{
	[RequireComponent(typeof(Text))]
	public class FriendConnectionStatusLabel : VersionedSubscriber<Friend>
	{
		protected override void dirtyUpdate()
		{
			GetComponent<Text>().text = L.LT(SocialUtil.GetConnectionStatusLabel(base.model.CurrentPresenceStatus, base.model.CurrentRichStatus));
		}
	}
}
