namespace solnerex.core.collection
{
	using System.Collections.Generic;
	using solnerex.core.archetypes;
	using solnerex.core.collection.messages.incoming;
	using solnerex.core.data.@async;
	using solnerex.core.session;

	/// <summary>
	/// Card counts as the server sends them: each CollectionCountFound replaces the whole list.
	/// </summary>
	public class WargCollectionSource : WargSource, ICollectionSource
	{
		readonly Dictionary<ArchetypeID, CardCount> cardCounts = new Dictionary<ArchetypeID, CardCount>();
		readonly ReadOnlyDictionary<ArchetypeID, CardCount> readOnlyCounts;
		bool initialized;
		ulong version = 1;

		public WargCollectionSource(SessionProvider sessionProvider) : base(sessionProvider)
		{
			readOnlyCounts = new ReadOnlyDictionary<ArchetypeID, CardCount>(cardCounts);
			sessionProvider.AddListener<CollectionCountFound>(onCollectionCountFound);
		}

		public override void Initialize() {}

		public bool Initialized
		{
			get { return initialized; }
		}

		public ulong Version
		{
			get { return version; }
		}

		public ReadOnlyDictionary<ArchetypeID, CardCount> CardCounts
		{
			get { return readOnlyCounts; }
		}

		/// <summary>
		/// Nothing to send; the server pushes the counts after login and whenever they change.
		/// </summary>
		public void Request() {}

		void onCollectionCountFound(CollectionCountFound msg)
		{
			cardCounts.Clear();
			foreach (CollectionCount count in msg.collectionCountList)
			{
				cardCounts[count.archetypeID] = new CardCount { Tradable = count.tradable, Nontradable = count.nontradable };
			}
			initialized = true;
			version++;
		}
	}
}
