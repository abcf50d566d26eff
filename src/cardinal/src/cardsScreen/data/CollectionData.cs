/*
 * Wraps a collection's card stacks as versioned data whose Version is its own version plus the
 * stacks' version, so a change to either one changes it.
 */
using solnerex.core.data.composition;

namespace cardinal.src.cardsScreen.data
{
	public class CollectionData : VersionedDataComponent
	{
		#region Variables + Accessors + Init
		public readonly CollectionStacks Stacks;
		#endregion

		public CollectionData(CollectionStacks stacks)
		{
			this.Stacks = stacks;
		}

		public override ulong Version
		{
			get
			{
				return base.Version + this.Stacks.Version;
			}
		}
	}
}
