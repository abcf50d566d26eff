/*
 * Decides whether a collection satisfies the crafting permits that apply to a card. It scans every
 * archetype for permit data that names the card and sorts the matches into ALL permits, each of
 * which must be owned, and ANY permits, where owning one is enough. When nothing matches, crafting
 * is allowed and there is no explanation.
 */
using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.localization;
using hydra.attributes;

namespace cardinal.src.commerce.permits {
	public static class PermitInspector {
		/// <summary>
		/// Static scratch lists shared by every call and cleared at both start and end, so calls
		/// must not overlap.
		/// </summary>
		private static readonly List<ArchetypeID> allTypePermits = new List<ArchetypeID>();
		private static readonly List<ArchetypeID> anyTypePermits = new List<ArchetypeID>();

		public static bool HasPermission(Archetypes archetypes, Collection collection, ArchetypeID archetypeID, out LocalizedString explanation) {
			allTypePermits.Clear();
			anyTypePermits.Clear();

			foreach (KeyValuePair<ArchetypeID, ArchetypeComponent> archetypeComponentPair in archetypes.All) {
				CraftingPermitData permitData;
				if (archetypeComponentPair.Value.TryGetOne(out permitData)) {
					PermitType? result = permitData.GetPermitType(archetypeID);

					if (result != null) {
						switch (result.Value) {
							case PermitType.ALL:
								allTypePermits.Add(archetypeComponentPair.Key);
								break;
							case PermitType.ANY:
								anyTypePermits.Add(archetypeComponentPair.Key);
								break;
							default:
								break;
						}
					}
				}
			}

			if (allTypePermits.Count == 0 && anyTypePermits.Count == 0) {
				explanation = null;
				return true;
			}

			explanation = null;
			bool hasPermit = false;

			// Owning any one ANY permit grants permission. Otherwise the explanation is the
			// description of the first ANY permit checked.
			if (anyTypePermits.Count > 0) {
				foreach (ArchetypeID anyID in anyTypePermits) {
					if (collection.GetTotalCount(anyID) > 0) {
						hasPermit = true;
						break;
					}
					if (explanation == null) {
						explanation = (LocalizedString)archetypes.All[anyID].GetAttribute(HydraAttributes.Description).Value;
					}
				}
			}

			// This runs only when no ANY permit is owned. Each ALL permit needs at least one copy,
			// and the first missing one supplies the explanation unless an ANY permit already did.
			// With unowned ANY permits and no ALL permits, hasPermit stays false.
			if (!hasPermit && allTypePermits.Count > 0) {
				hasPermit = true;
				foreach (ArchetypeID allID in allTypePermits) {
					if (collection.GetTotalCount(allID) < 1) {
						hasPermit = false;
						if (explanation == null) {
							explanation = (LocalizedString)archetypes.All[allID].GetAttribute(HydraAttributes.Description).Value;
						}
						break;
					}
				}
			}
			// On success, any explanation gathered along the way is dropped.
			if (hasPermit) {
				explanation = null;
			}

			allTypePermits.Clear();
			anyTypePermits.Clear();

			return hasPermit;
		}
	}
}
