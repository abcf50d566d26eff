using solnerex.core.data.composition;

namespace cardinal.src.profile.data
{
	/// <summary>
	/// The profile the server sent, for the profile screen's renderers. A new profile comes as a new
	/// composition, so the version never changes.
	/// </summary>
	public class ProfileData : DataComponent, IVersionedModel
	{
		public Profile Profile { get; private set; }

		public ProfileData(Profile profile)
		{
			Profile = profile;
		}

		public ulong Version { get { return 0; } }

		/// <summary>
		/// Whether the profile shown is the logged-in player's own.
		/// </summary>
		public bool IsSelf
		{
			get { return Profile.AccountID.Equals((cardinal.account.BEAMID)solnerex.core.account.AccountProvider.Find().Account); }
		}
	}
}
