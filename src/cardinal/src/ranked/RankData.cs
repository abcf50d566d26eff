/*
 * A data component pairing a previous and current rank; the one-argument constructor leaves
 * Previous null, and ToString shows only Current.
 */
namespace cardinal.src.ranked
{
	using solnerex.core.data.composition;
	
	public class RankData : DataComponent
	{
		public readonly IRank Previous;
		public readonly IRank Current;

		public RankData(IRank current) : this(null, current)
		{
		}

		public RankData(IRank previous, IRank current)
		{
			Previous = previous;
			Current = current;
		}

		public override string ToString()
		{
			return string.Format("{0} - {1}", base.ToString(), Current.RankToDebugString());
		}
	}
}
