using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.subscriptions;
using hydra.deckeditor;
using UnityEngine;

namespace cardinal.src.cardsScreen.data
{
	/// <summary> Provides data on how many cards of each cost are in the deck. </summary>
	public class DeckCountsByCost : DataComponent, IVersionedModel
    {
		/// <summary> The card list whose card counts are being accessed. </summary>
		private readonly IArchetypeStacks stacks;

		/// <summary> Version of the card list when cached values were last computed. </summary>
		private ulong cached = 0;

		/// <summary> Temporary storage of card counts, without the versioning of it. </summary>
		private readonly Dictionary<int, int> tempCounts = null;

		/// <summary> Detailed count of cards (by cost) in the card list. </summary>
		private readonly VersionedMap<int, int> versionedCounts = null;

		/// <summary> Place on instance to _Counts readable data without providing a setter. </summary>
		private readonly ReadOnlyDictionary<int, int> _Counts = null;

		/// <summary> Constructor. </summary>
		/// <param name="stacks"> The card list whose card counts are accessed. </param>
		public DeckCountsByCost(IArchetypeStacks stacks)
		{
			this.stacks = stacks;
			this.tempCounts = new Dictionary<int, int>();
			this.versionedCounts = new VersionedMap<int, int>();
			this._Counts = new ReadOnlyDictionary<int, int>(this.versionedCounts);
		}

		/// <summary>
		/// Recomputes cost buckets only when the card list version has changed.
		/// </summary>
		private void updateCounts() {
			if (this.cached != this.stacks.Version) {
				this.cached = this.stacks.Version;
				this.tempCounts.Clear();
                
				foreach (var pack in this.stacks.Stacks) {
					// A missing cost counts as 0 and costs above 7 share bucket 7; for example,
					// costs 7, 9 and 12 all land in bucket 7.
					int cost = Mathf.Min(pack.Archetype.GetOne<HydraCost>().Value ?? 0, 7);

					int count;
					this.tempCounts.TryGetValue(cost, out count);
					this.tempCounts[cost] = count + pack.Count;
				}

				// All buckets are applied together so subscribers see one version change per
				// rebuild.
				this.versionedCounts.Set(this.tempCounts);
				this.tempCounts.Clear();
			}
		}

		/// <summary> Detailed count of cards (by cost) in the deck. </summary>
		public ReadOnlyDictionary<int, int> Counts {
			get {
				this.updateCounts();
				return this._Counts;
			}
		}

		/// <summary> Returns the version of this object. </summary>
		public ulong Version {
			get {
				this.updateCounts();
				return this.versionedCounts.Version;
			}
		}
	}
}
