using solnerex.core.archetypes;

namespace cardinal.src.archetypes
{
	/// <summary>
	/// Drops the archetypes tagged hidden from the deck builder.
	/// </summary>
	public class FilterOutHidden : IArchetypeFilter
	{
		public static readonly FilterOutHidden Instance = new FilterOutHidden();

		public bool Filter(ArchetypeComponent arch)
		{
			return !ArchetypeUtil.IsHiddenInDeckBuilder(arch);
		}

		public ulong Version
		{
			get { return 0; }
		}
	}
}
