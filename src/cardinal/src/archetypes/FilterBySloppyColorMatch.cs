using solnerex.core.archetypes;
using cardinal.data;

namespace cardinal.src.archetypes
{
	/// <summary>
	/// Loose colour match: a neutral archetype or a neutral set of colours always passes;
	/// otherwise the archetype needs one colour in common with the set.
	/// </summary>
	public class FilterBySloppyColorMatch : IArchetypeFilter
	{
		private readonly ColorsData colors;

		public FilterBySloppyColorMatch(ColorsData colors)
		{
			this.colors = colors;
		}

		public bool Filter(ArchetypeComponent arch)
		{
			ColorsData archColors;
			if (!arch.TryGetOne(out archColors) || archColors.IsNeutral || colors.IsNeutral)
			{
				return true;
			}
			foreach (var color in archColors)
			{
				if (colors.Contains(color))
				{
					return true;
				}
			}
			return false;
		}

		public ulong Version
		{
			get { return colors.Version; }
		}
	}
}
