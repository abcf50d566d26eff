/*
 * Versioned predicate that decides whether a card archetype passes the filter.
 */
using solnerex.core.archetypes;

namespace cardinal.src.archetypes
{
	public interface IArchetypeFilter : IVersionedModel
	{
		bool Filter(ArchetypeComponent arch);
	}
}
