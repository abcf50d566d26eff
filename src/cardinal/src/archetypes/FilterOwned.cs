using solnerex.core.archetypes;
using solnerex.core.collection;

namespace cardinal.src.archetypes
{
	/// <summary>
	/// Passes the archetypes that the player owns at least one copy of.
	/// </summary>
	public class FilterOwned : IArchetypeFilter
	{
		private readonly Collection collection;

		public FilterOwned(Collection collection)
		{
			this.collection = collection;
		}

		public bool Filter(ArchetypeComponent arch)
		{
			return collection.GetTotalCount(arch.ArchetypeID) > 0;
		}

		public ulong Version
		{
			get { return collection.Version; }
		}
	}
}
