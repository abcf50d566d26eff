/*
 * Splits a sequence of match entities into groups and returns them as a sequence of sequences.
 */
using System.Collections.Generic;
using solnerex.core.match;

namespace cardinal.match.data.entityStacking
{
	public interface IEntityGrouper
	{
		IEnumerable<IEnumerable<EntityComponent>> Group(IEnumerable<EntityComponent> entities);
	}
}
