using System.Collections.Generic;
using System.Linq;
using solnerex.core.prefabs;

namespace cardinal.src.prefabs
{
	/// <summary>
	/// Immutable query value: the With methods return a modified copy, so one context can be reused
	/// as a base for several lookups.
	/// </summary>
	public struct KabbageContext : IMetadataMatcher<MetaKabbage>
	{
		private MatchCurves.EndPoint? start;

		private MatchCurves.EndPoint? end;

		private SequenceTags sequences;

		private IEnumerable<KabbageFlavors> flavors;

		public KabbageContext(MatchCurves.EndPoint start, MatchCurves.EndPoint end, IEnumerable<SequenceTags> sequences = null, IEnumerable<KabbageFlavors> flavors = null)
		{
			// A struct constructor must assign every field before other code runs; resetting to
			// default leaves sequences zero and flavors null when their arguments are null.
			this = default(KabbageContext);
			this.start = start;
			this.end = end;
			if (sequences != null)
			{
				this.sequences = combine(sequences);
			}
			if (flavors != null)
			{
				// Copying into a new list first keeps later changes to the caller's collection
				// from altering this context's flavors.
				this.flavors = wrap(new List<KabbageFlavors>(flavors));
			}
		}

		/// <summary>
		/// Copies all fields so the With methods can change one field on the copy through an object
		/// initializer.
		/// </summary>
		private KabbageContext(KabbageContext other)
		{
			start = other.start;
			end = other.end;
			sequences = other.sequences;
			flavors = other.flavors;
		}

		/// <summary> Gets the start. </summary>
		/// <value> The start. </value>
		public MatchCurves.EndPoint? Start
		{
			get
			{
				return start;
			}
		}

		/// <summary> Gets the end. </summary>
		/// <value> The end. </value>
		public MatchCurves.EndPoint? End
		{
			get
			{
				return end;
			}
		}

		/// <summary> Gets the sequences. </summary>
		/// <value> The sequences. </value>
		public SequenceTags Sequences
		{
			get
			{
				return sequences;
			}
		}

		/// <summary> Gets the flavors. </summary>
		/// <value> The flavors. </value>
		public IEnumerable<KabbageFlavors> Flavors
		{
			get
			{
				// A null flavors field reads as empty, so a default context matches on flavors as
				// if none were requested.
				return flavors ?? Enumerable.Empty<KabbageFlavors>();
			}
		}

		/// <summary> With start. </summary>
		/// <param name="start"> The start. </param>
		/// <returns> . </returns>
		public KabbageContext WithStart(MatchCurves.EndPoint start)
		{
			return new KabbageContext(this)
			{
				start = start
			};
		}

		/// <summary> With end. </summary>
		/// <param name="end"> The end. </param>
		/// <returns> . </returns>
		public KabbageContext WithEnd(MatchCurves.EndPoint end)
		{
			return new KabbageContext(this)
			{
				end = end
			};
		}

		/// <summary> With sequence. </summary>
		/// <param name="sequence"> The sequence. </param>
		/// <returns> . </returns>
		public KabbageContext WithSequence(SequenceTags sequence)
		{
			var newContext = new KabbageContext(this);
			// Tags accumulate by bitwise OR; adding a tag never removes one already set.
			newContext.sequences = newContext.sequences | sequence;
			return newContext;
		}

		/// <summary> With flavor. </summary>
		/// <param name="flavor"> The flavor. </param>
		/// <returns> . </returns>
		public KabbageContext WithFlavor(KabbageFlavors flavor)
		{
			var newContext = new KabbageContext(this);
			// Builds a lazy chain over the previous sequence instead of copying, so each call adds
			// one more iterator layer to enumerate.
			newContext.flavors = append(newContext.Flavors, flavor);
			return newContext;
		}

		/// <summary> Matches. </summary>
		/// <param name="metadata"> The metadata. </param>
		/// <returns> true if match, false if not. </returns>
		public bool Match(MetaKabbage metadata)
		{
			// An endpoint left unset on either side counts as a match, so a default context passes
			// the endpoint checks for any metadata.
			return isMatch(metadata.Start, Start) && isMatch(metadata.End, End) && metadata.IsMatch(sequences) && metadata.IsMatch(Flavors);
		}

		/// <summary> Combines the given tags into one value. </summary>
		/// <param name="tags"> The tags. </param>
		/// <returns> The combined tags. </returns>
		private SequenceTags combine(IEnumerable<SequenceTags> tags)
		{
			// Zero with no tags, so an empty sequence yields the same value as passing null.
			var result = 0;
			foreach (var tag in tags)
			{
				result |= (int)tag;
			}
			return (SequenceTags)result;
		}

		/// <summary> Queries if a context endpoint is a match for a mask endpoint . </summary>
		/// <param name="context"> The context. </param>
		/// <param name="mask"> The mask. </param>
		/// <returns> true if a mask match, false if not. </returns>
		private bool isMatch(MatchCurves.EndPoint? context, MatchCurves.EndPoint? mask)
		{
			// True when either value is missing; only two present values are compared for
			// equality.
			return !context.HasValue || !mask.HasValue || context.Value == mask.Value;
		}

		private static IEnumerable<KabbageFlavors> append(IEnumerable<KabbageFlavors> head, KabbageFlavors tail)
		{
			foreach (var item in head)
			{
				yield return item;
			}
			yield return tail;
		}

		/// <summary>
		/// Hides the underlying list behind an iterator so callers of Flavors cannot cast it back
		/// and modify it.
		/// </summary>
		private static IEnumerable<KabbageFlavors> wrap(IEnumerable<KabbageFlavors> flavors)
		{
			foreach (var flavor in flavors)
			{
				yield return flavor;
			}
		}
	}
}
