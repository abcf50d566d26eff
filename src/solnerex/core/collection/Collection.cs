namespace solnerex.core.collection
{
	using solnerex.core.archetypes;
	using solnerex.core.data.@async;
	using solnerex.core.data.providers;

	/// <summary>
	/// Scene access to the player's card counts. Everything but Initialized needs SetSource called
	/// first.
	/// </summary>
	public sealed class Collection : DataProvider, IAsyncData
	{
		ICollectionSource source;

		public void SetSource(ICollectionSource source)
		{
			this.source = source;
		}

		public ReadOnlyDictionary<ArchetypeID, CardCount> CardCounts
		{
			get { return source.CardCounts; }
		}

		/// <summary>
		/// Owned copies of the archetype, tradable or not; 0 when it is not in the collection.
		/// </summary>
		public int GetTotalCount(ArchetypeID id)
		{
			CardCount count;
			CardCounts.TryGetValue(id, out count);
			return count.Total;
		}

		public override bool Initialized
		{
			get { return source != null && source.Initialized; }
		}

		public override ulong Version
		{
			get { return source.Version; }
		}

		void IAsyncData.Request()
		{
			source.Request();
		}

		public static Collection Find()
		{
			return Get<Collection>();
		}
	}
}
