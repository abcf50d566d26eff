using solnerex.core.data.composition;

namespace cardinal.src.social.data
{
	/// <summary>
	/// The friend challenge that ended, for the dialog that tells why.
	/// </summary>
	public class ChallengeCanceledDataComponent : DataComponent
	{
		public readonly FriendChallenge CanceledChallengeData;

		public ChallengeCanceledDataComponent(FriendChallenge canceledChallengeData)
		{
			CanceledChallengeData = canceledChallengeData;
		}
	}
}
