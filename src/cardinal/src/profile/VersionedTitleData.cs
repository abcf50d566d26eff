using solnerex.core.achievements;
using solnerex.core.data.composition;

namespace cardinal.src.profile
{
	/// <summary>
	/// The title shown with an avatar; null for none. Each assignment raises the version.
	/// </summary>
	public class VersionedTitleData : DataComponent, IVersionedModel
	{
		private AchievementID id;

		public VersionedTitleData(AchievementID id)
		{
			this.id = id;
		}

		public AchievementID Id
		{
			get { return id; }
			set
			{
				id = value;
				Version += 1;
			}
		}

		public ulong Version { get; private set; }
	}
}
