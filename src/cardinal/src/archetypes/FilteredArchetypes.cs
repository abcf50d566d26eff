using solnerex.core.archetypes;

namespace cardinal.src.archetypes
{
	/// <summary>
	/// The archetypes that pass a filter, rebuilt on a read whenever the archetypes or the
	/// filter's criteria have changed.
	/// </summary>
	public class FilteredArchetypes : ReadOnlyVersionedList<ArchetypeComponent>
	{
		private readonly Archetypes archetypes;
		private readonly IArchetypeFilter filter;
		private ulong cachedArchetypes;
		private ulong cachedFilter;
		private bool built;

		public FilteredArchetypes(Archetypes archetypes, IArchetypeFilter filter)
		{
			this.archetypes = archetypes;
			this.filter = filter;
		}

		protected override void updateItems()
		{
			if (!built || cachedArchetypes != archetypes.Version || cachedFilter != filter.Version)
			{
				built = true;
				cachedArchetypes = archetypes.Version;
				cachedFilter = filter.Version;
				var items = new System.Collections.Generic.List<ArchetypeComponent>();
				foreach (var archetype in archetypes.All.Values)
				{
					if (filter.Filter(archetype))
					{
						items.Add(archetype);
					}
				}
				source.Set(items);
			}
		}
	}
}
