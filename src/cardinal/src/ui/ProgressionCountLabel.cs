/*
 * Sets this Text to the localized "owned" label followed by a count. The count sums the collection
 * totals of the archetype's progenitor and each of the progenitor's reprints. The Collection is
 * fetched lazily from SessionProvider on the first non-null archetype.
 */
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.session;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui {
	[RequireComponent(typeof(Text))]
	public class ProgressionCountLabel : MonoBehaviour {

		Collection collection;

		ArchetypeComponent archetype;

		void initCollection() {
			if(collection == null) {
				SessionProvider provider = Finder.FindOrThrow<SessionProvider>();
				collection = provider.GetComponent<Collection>();
			}
		}

		public void SetArchetype(ArchetypeComponent archetype) {
			this.archetype = archetype;
			// A null archetype is stored but leaves the text unchanged.
			if(archetype != null) {
				initCollection();
				GetComponent<Text>().text = $"{L.LT("cardinfo.soulgems.owned")}: {getCount().ToString()}";
			}
		}

		int getCount() {
			return getProgenitorAndReprintcount(ArchetypeUtil.FindArchetypeProgenitor(archetype));
		}

		int getProgenitorAndReprintcount(ArchetypeComponent archetype) {
			int count = 0;
			// An uninitialized collection gives 0. IDs missing from CardCounts add nothing; for
			// example, a progenitor with 2 and reprints with 1 and none gives 3.
			if(collection.Initialized) {
				if(collection.CardCounts.ContainsKey(archetype.ArchetypeID)) {
					count += collection.CardCounts[archetype.ArchetypeID].Total;
				}
				// Reprints are read from the progenitor's ArchetypeTags, not from the archetype
				// that was passed to SetArchetype.
				foreach(var id in archetype.GetOne<ArchetypeTags>().Reprints) {
					if(collection.CardCounts.ContainsKey(id)) {
						count += collection.CardCounts[id].Total;
					}
				}
			}
			return count;
		}
	}
}
