using solnerex.core.data.composition;
using solnerex.core.match;

namespace cardinal.match.data
{
	/// <summary>
	/// A stack of like entities shown as one: its representative entity and how many it holds.
	/// </summary>
	public class EntityStack : VersionedDataComponent
	{
		public readonly EntityComponent Entity;
		private int count;

		public EntityStack(EntityComponent entity, int count)
		{
			Entity = entity;
			this.count = count;
		}

		public int Count
		{
			get { return count; }
			set
			{
				if(count != value)
				{
					count = value;
					markDirty();
				}
			}
		}
	}
}
