using solnerex.core.data.composition;

namespace cardinal.src.profile.data
{
	/// <summary>
	/// One played match of the profile's game history, for its row's renderers.
	/// </summary>
	public class GameHistoryItemData : DataComponent, IVersionedModel
	{
		public GameHistoryItem MatchHistory { get; private set; }

		public GameHistoryItemData(GameHistoryItem matchHistory)
		{
			MatchHistory = matchHistory;
		}

		public ulong Version { get { return 0; } }
	}
}
