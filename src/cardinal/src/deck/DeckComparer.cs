/*
 * Orders compositions, stacks, IDs and archetype components by reducing each to an
 * ArchetypeComponent and passing the pair to DeckEditorUtil.DeckSort.
 */
using cardinal.src.gameplay.deck;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using hydra.deckeditor;
using System.Collections.Generic;

namespace cardinal.src.deck {
	public class DeckComparer : IComparer<DataComposition>, IComparer<ArchetypeStack>, IComparer<ArchetypeID>, IComparer<ArchetypeComponent> {
		public int Compare(DataComposition a, DataComposition b) {
			var archA = a.TryGetOne<ArchetypeComponent>();
			var archB = b.TryGetOne<ArchetypeComponent>();
			// The choice between ArchetypeComponent and ArchetypeStack is made from a alone, and b
			// then reads the same kind.
			if (archA == null) {
				archA = a.GetOne<ArchetypeStack>().Archetype;
				archB = b.GetOne<ArchetypeStack>().Archetype;
			}
			return Compare(archA, archB);
		}
		public int Compare(ArchetypeStack a, ArchetypeStack b) {
			return Compare(a.Archetype, b.Archetype);
		}
		public int Compare(ArchetypeID a, ArchetypeID b) {
			var archetypes = Finder.FindOrThrow<Archetypes>();
			// Both IDs are looked up in Archetypes.All on every comparison.
			return Compare(archetypes.All[a], archetypes.All[b]);
		}
		public int Compare(ArchetypeComponent a, ArchetypeComponent b) {
			int sort = 0;
			// The same component compared with itself returns 0 without calling DeckSort.
			if (a != b) {
				sort = DeckEditorUtil.DeckSort(a, b);
			}
			return sort;
		}
	}
}
