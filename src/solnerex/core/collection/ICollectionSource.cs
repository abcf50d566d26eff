namespace solnerex.core.collection
{
	using solnerex.core.archetypes;

	/// <summary>
	/// Where Collection gets the player's card counts from; Version moves when the counts change.
	/// </summary>
	public interface ICollectionSource : IVersionedModel
	{
		bool Initialized { get; }

		ReadOnlyDictionary<ArchetypeID, CardCount> CardCounts { get; }

		void Request();
	}
}
