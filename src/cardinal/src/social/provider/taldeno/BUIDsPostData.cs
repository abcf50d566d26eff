using System;

namespace cardinal.src.social.provider.taldeno
{
	/// <summary>
	/// The body of the friends service's posts that name accounts by their BUIDs.
	/// </summary>
	[Serializable]
	public class BUIDsPostData
	{
		public string[] buids;

		public BUIDsPostData(params string[] buids)
		{
			this.buids = buids;
		}
	}
}
