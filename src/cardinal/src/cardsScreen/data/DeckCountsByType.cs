using System;
using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using hydra.deckeditor;
using hydra.enums;
using cardinal.data;

namespace cardinal.src.cardsScreen.data {
	/// <summary> Provides data on how many cards of each type are in the deck. </summary>
	public class DeckCountsByType: VersionedDataComponent {
		/// <summary> The deck whose card counts are being accessed. </summary>
		private readonly IArchetypeStacks stacks = null;

		/// <summary> The previous reaction count in order to determine if the version has changed. </summary>
		private int? previousReactionCount;

		/// <summary> Version of the deck when cached values were last computed. </summary>
		private ulong cached = 0;

		/// <summary> Temporary storage of card counts, without the versioning of it. </summary>
		private readonly Dictionary<CardTypes, int> tempCounts = null;
		
		/// <summary> Detailed count of cards (by type) in the deck. </summary>
		private readonly VersionedMap<CardTypes, int> versionedCounts = null;
		
		/// <summary> Place on instance to _Counts readable data without providing a setter. </summary>
		private readonly ReadOnlyDictionary<CardTypes, int> _Counts = null;

		/// <summary> Constructor. </summary>
		/// <param name="stacks"> The deck whose card counts are accessed. </param>
		public DeckCountsByType(IArchetypeStacks stacks) {
			this.stacks = stacks;
			this.tempCounts = new Dictionary<CardTypes, int>(CardTypeComparer.Default);
			this.versionedCounts = new VersionedMap<CardTypes, int>(CardTypeComparer.Default);
			this._Counts = new ReadOnlyDictionary<CardTypes, int>(this.versionedCounts);
		}

		/// <summary>
		/// Rebuilds the per-type counts only when the deck version has changed since the last
		/// build.
		/// </summary>
		private void updateCounts() {
			if (this.cached != this.stacks.Version) {
				this.cached = this.stacks.Version;
				this.tempCounts.Clear();
				this.reactionCount = 0;
				foreach (ArchetypeStack pack in this.stacks.Stacks) {
					// Cards without a card type are left out of the type counts but still count as
					// reactions.
					var type = pack.Archetype.GetOne<HydraCardTypeData>().CardType;
					if (type.HasValue) {
						int count;
						// A missing key leaves count at 0, so the first stack of a type starts its
						// total.
						this.tempCounts.TryGetValue(type.Value, out count);
						this.tempCounts[type.Value] = count + pack.Count;
					}

					var keywords = pack.Archetype.GetOne<HydraKeywordData>();
					// Cards with the Prophecy keyword add to the reaction total.
					if (keywords.Has(Keywords.Prophecy)) {
						this.reactionCount += pack.Count;
					}

				}

				// mark dirty if the count changed rather than on every update call (which even happens when the hover state changes)
				if (this.previousReactionCount != this.reactionCount || !this.previousReactionCount.HasValue) {
					this.markDirty();
				}
				this.previousReactionCount = this.reactionCount;
				// Counts are built in the scratch map and then set in one step, so the versioned
				// map changes once per rebuild.
				this.versionedCounts.Set(this.tempCounts);
				this.tempCounts.Clear();
			}
		}

		/// <summary> Detailed count of cards (by type) in the deck. </summary>
		public ReadOnlyDictionary<CardTypes, int> Counts {
			get {
				this.updateCounts();
				return this._Counts;
			}
		}

		private int reactionCount;
		public int TotalReactionCards {
			get {
				this.updateCounts();
				return reactionCount;
			}
		}

		/// <summary> Returns the version of this object. </summary>
		public override ulong Version {
			get {
				this.updateCounts();
				// Reading Version refreshes the counts first, so any deck change shows up in the
				// version.
				return base.Version + this.versionedCounts.Version;
			}
		}
	}
}
