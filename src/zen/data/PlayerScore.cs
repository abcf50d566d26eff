using solnerex.core.attributes;
using solnerex.core.data.composition;
using zen.attributes;

namespace zen.data
{
	/// <summary>
	/// A player's points; a resigned player's score reads below zero.
	/// </summary>
	public class PlayerScore : VersionedDataComponent
	{
		private readonly ReadOnlyAttribute<int?> points;

		public PlayerScore(ReadOnlyAttributes attributes)
		{
			points = attributes.GetAttribute<int?>(ZenAttributes.Points);
		}

		public int Current
		{
			get { return points.Value ?? 0; }
		}

		public override ulong Version
		{
			get { return base.Version + points.Version; }
		}
	}
}
