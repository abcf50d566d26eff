/*
 * Wraps an EntityComponent as a data component that reports the entity's own version, so changes
 * to the entity show up here.
 */
using solnerex.core.data.composition;
using solnerex.core.match;

namespace cardinal.match.data
{
	public class RelatedEntityData : DataComponent, IVersionedModel
	{
		public readonly EntityComponent Entity;

		public RelatedEntityData(EntityComponent entity)
		{
			Entity = entity;
		}

		public ulong Version { get { return Entity.Version; } }
	}
}
