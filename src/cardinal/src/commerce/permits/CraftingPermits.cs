/*
 * Caches whether the player may craft one card, and the explanation if not. Each public getter
 * calls update first, which reruns PermitInspector only when the sum of the archetypes and
 * collection versions differs from the cached sum.
 */
using System;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.localization;

namespace cardinal.src.commerce.permits {
	public class CraftingPermits : DataComponent, IVersionedModel {
		private readonly Archetypes archetypes;
		private readonly Collection collection;
		private readonly ArchetypeID cardID;

		private bool hasPermission;
		private LocalizedString explanation;

		/// <summary>
		/// Starts at 0, so the first read computes the result unless both versions add up to 0.
		/// </summary>
		private ulong cached;

		public bool HasPermission {
			get {
				update();
				return hasPermission;
			}
		}

		public LocalizedString Explanation {
			get {
				update();
				return explanation;
			}
		}

		public ulong Version {
			get {
				update();
				return archetypes.Version + collection.Version;
			}
		}

		public CraftingPermits(Archetypes archetypes, Collection collection, ArchetypeID cardID) {
			this.archetypes = archetypes;
			this.collection = collection;
			this.cardID = cardID;
		}

		private void update() {
			ulong newVersion = archetypes.Version + collection.Version;

			if (cached != newVersion) {
				cached = newVersion;
				hasPermission = PermitInspector.HasPermission(archetypes, collection, cardID, out explanation);
			}
		}
	}
}
