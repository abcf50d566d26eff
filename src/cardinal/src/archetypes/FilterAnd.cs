using solnerex.core.archetypes;

namespace cardinal.src.archetypes
{
	/// <summary>
	/// Passes an archetype only when every one of its filters passes it.
	/// </summary>
	public class FilterAnd : IArchetypeFilter
	{
		private readonly IArchetypeFilter[] filters;

		public FilterAnd(params IArchetypeFilter[] filters)
		{
			this.filters = filters;
		}

		public bool Filter(ArchetypeComponent arch)
		{
			foreach (var filter in filters)
			{
				if (!filter.Filter(arch))
				{
					return false;
				}
			}
			return true;
		}

		public ulong Version
		{
			get
			{
				ulong version = 0;
				foreach (var filter in filters)
				{
					version += filter.Version;
				}
				return version;
			}
		}
	}
}
