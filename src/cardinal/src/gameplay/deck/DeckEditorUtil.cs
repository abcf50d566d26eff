using System;
using hydra.attributes;
using solnerex.core.archetypes;
using solnerex.core.data.composition;

namespace cardinal.src.gameplay.deck {
	public static class DeckEditorUtil {
		/// <summary>
		/// The deck editor's card order: by cost (no cost counts as 0), then by name in the current
		/// culture ignoring case, then by archetype ID, so the order is total.
		/// </summary>
		public static int DeckSort(ArchetypeComponent a, ArchetypeComponent b) {
			int sort = (a.GetAttribute(HydraAttributes.HydraCost).Value ?? 0).CompareTo(b.GetAttribute(HydraAttributes.HydraCost).Value ?? 0);
			if (sort == 0) {
				sort = StringComparer.Create(TextLocalization.CurrentCultureInfo, true).Compare(name(a), name(b));
			}
			if (sort == 0) {
				sort = a.ArchetypeID.CompareTo(b.ArchetypeID);
			}
			return sort;
		}

		private static string name(ArchetypeComponent archetype) {
			NameLookup name = archetype.TryGetOne<NameLookup>();
			return name == null ? string.Empty : name.Name ?? string.Empty;
		}
	}
}
