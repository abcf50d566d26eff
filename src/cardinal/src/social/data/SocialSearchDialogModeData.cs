using solnerex.core.data.composition;

namespace cardinal.src.social.data
{
	/// <summary>
	/// Whether the user search dialog looks up players or sends a friend request.
	/// </summary>
	public class SocialSearchDialogModeData : DataComponent
	{
		public enum SocialSearchDialogType
		{
			SEARCH,
			REQUEST
		}

		public readonly SocialSearchDialogType Type;

		public SocialSearchDialogModeData(SocialSearchDialogType type)
		{
			Type = type;
		}
	}
}
