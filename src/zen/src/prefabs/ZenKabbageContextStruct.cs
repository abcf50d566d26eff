namespace zen.src.prefabs
{
	using System.Collections.Generic;
	using System.Linq;
	using solnerex.core.prefabs;
	using global::zen.src.match;

	/// <summary>
	/// Immutable query for a kabbage prefab: the With methods return a modified copy, so one
	/// context can be reused as a base for several lookups. A default context matches any prefab
	/// whose sequence restriction allows no tags.
	/// </summary>
	public struct ZenKabbageContext : IMetadataMatcher<ZenMetaKabbage>
	{
		private ZenEndPoints.EndPoint? start;

		private ZenEndPoints.EndPoint? end;

		private ZenSequenceTags sequences;

		private IEnumerable<ZenKabbageFlavors> flavors;

		public ZenEndPoints.EndPoint? Start { get { return start; } }

		public ZenEndPoints.EndPoint? End { get { return end; } }

		public ZenSequenceTags Sequences { get { return sequences; } }

		/// <summary>
		/// Reads as empty while no flavor has been added.
		/// </summary>
		public IEnumerable<ZenKabbageFlavors> Flavors { get { return flavors ?? Enumerable.Empty<ZenKabbageFlavors>(); } }

		public ZenKabbageContext WithStart(ZenEndPoints.EndPoint start)
		{
			var context = this;
			context.start = start;
			return context;
		}

		public ZenKabbageContext WithEnd(ZenEndPoints.EndPoint end)
		{
			var context = this;
			context.end = end;
			return context;
		}

		/// <summary>
		/// Tags accumulate: adding one never removes one already set.
		/// </summary>
		public ZenKabbageContext WithSequence(ZenSequenceTags sequence)
		{
			var context = this;
			context.sequences |= sequence;
			return context;
		}

		/// <summary>
		/// A new list each time, so copies taken earlier keep their own flavors.
		/// </summary>
		public ZenKabbageContext WithFlavor(ZenKabbageFlavors flavor)
		{
			var context = this;
			context.flavors = Flavors.Concat(new[] { flavor }).ToList();
			return context;
		}

		/// <summary>
		/// An endpoint left unset on either side matches; the prefab's tags and flavors must accept
		/// this context's.
		/// </summary>
		public bool Match(ZenMetaKabbage metadata)
		{
			return isMatch(metadata.Start, Start) && isMatch(metadata.End, End) && metadata.IsMatch(sequences) && metadata.IsMatch(Flavors);
		}

		private static bool isMatch(ZenEndPoints.EndPoint? context, ZenEndPoints.EndPoint? mask)
		{
			return !context.HasValue || !mask.HasValue || context.Value == mask.Value;
		}
	}
}
