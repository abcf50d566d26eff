using solnerex.core.data.composition;

namespace cardinal.src.social.data
{
	/// <summary>
	/// The users the last search found, and whether the results pane is to stay expanded. A new
	/// result list, or a change within it, raises the version.
	/// </summary>
	public class SocialSearchResultData : DataComponent, IVersionedModel
	{
		private VersionedList<Friend> results = new VersionedList<Friend>();
		private ulong version;

		public bool ShouldBeExpanded;

		public VersionedList<Friend> Results
		{
			get { return results; }
			set
			{
				results = value;
				version += 1;
			}
		}

		public ulong Version { get { return version + results.Version; } }
	}
}
