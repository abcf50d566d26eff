/*
 * Passes an archetype only if it has card type data reporting the configured type; archetypes
 * without that data fail.
 */
using solnerex.core.archetypes;
using hydra.enums;

namespace cardinal.src.archetypes
{
	/// <summary>
	/// Passes the archetypes of one card type.
	/// </summary>
	public class FilterByType : IArchetypeFilter
	{
		private readonly CardTypes type;

		public FilterByType(CardTypes type)
		{
			this.type = type;
		}

		public bool Filter(ArchetypeComponent arch)
		{
			HydraCardTypeData data;
			return arch.TryGetOne(out data) && data.Is(type);
		}

		public ulong Version
		{
			// The type cannot change after construction, so a constant version never makes a
			// filtered list rebuild.
			get { return 0; }
		}
	}
}
