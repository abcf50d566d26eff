using System.Collections.Generic;
using cardinal.src.social.data;

namespace cardinal.src.social
{
	/// <summary>
	/// The label key of a presence status, with labels by rich status where it has any.
	/// </summary>
	public class LabelForSocialStatus
	{
		public Friend.FriendPresenceStatus Status;

		public string LocalizationKey;

		public Dictionary<RichStatus, string> SubStatusLabels;
	}
}
