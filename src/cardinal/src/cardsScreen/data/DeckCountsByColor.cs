using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using hydra.deckeditor;
using hydra.enums;
using cardinal.data;

namespace cardinal.src.cardsScreen.data {
	/// <summary> Provides data on how many cards of each colour are in the deck. A card of several colours counts once for each. </summary>
	public class DeckCountsByColor: VersionedDataComponent {
		/// <summary> The deck whose card counts are being accessed. </summary>
		private readonly IArchetypeStacks stacks = null;

		/// <summary> Version of the deck when cached values were last computed. </summary>
		private ulong cached = 0;

		/// <summary> Temporary storage of card counts, without the versioning of it. </summary>
		private readonly Dictionary<Colors, int> tempCounts = null;

		/// <summary> Detailed count of cards (by colour) in the deck. </summary>
		private readonly VersionedMap<Colors, int> versionedCounts = null;

		private readonly ReadOnlyDictionary<Colors, int> _Counts = null;

		public DeckCountsByColor(IArchetypeStacks stacks) {
			this.stacks = stacks;
			this.tempCounts = new Dictionary<Colors, int>(ColorComparer.Default);
			this.versionedCounts = new VersionedMap<Colors, int>(ColorComparer.Default);
			this._Counts = new ReadOnlyDictionary<Colors, int>(this.versionedCounts);
		}

		/// <summary>
		/// Rebuilds the per-colour counts only when the deck version has changed since the last
		/// build.
		/// </summary>
		private void updateCounts() {
			if (this.cached != this.stacks.Version) {
				this.cached = this.stacks.Version;
				this.tempCounts.Clear();
				foreach (ArchetypeStack pack in this.stacks.Stacks) {
					foreach (Colors color in pack.Archetype.GetOne<ColorsData>()) {
						int count;
						this.tempCounts.TryGetValue(color, out count);
						this.tempCounts[color] = count + pack.Count;
					}
				}
				this.versionedCounts.Set(this.tempCounts);
				this.tempCounts.Clear();
			}
		}

		/// <summary> Detailed count of cards (by colour) in the deck. </summary>
		public ReadOnlyDictionary<Colors, int> Counts {
			get {
				this.updateCounts();
				return this._Counts;
			}
		}

		public override ulong Version {
			get {
				this.updateCounts();
				return base.Version + this.versionedCounts.Version;
			}
		}
	}
}
