/*
 * Shows how many copies of a card the player owns, adding the counts for the archetype returned by
 * FindArchetypeProgenitor and for every reprint ID in that archetype's tags, read from the
 * session's collection.
 */
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.collection;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui {
	[RequireComponent(typeof(Text))]
	public class CollectionCountLabel : Subscriber<ArchetypeComponent> {
		private Collection collection;

		public CollectionCountLabel() {
		}
		
		override protected void start() {
			base.start();

			var sessionProvider = Finder.FindOrThrow<solnerex.core.session.SessionProvider>();
			collection = sessionProvider.GetComponent<Collection>();
			
			var text = this.GetComponent<Text>();
			// The label stays empty until the first model change fills it.
			text.text = string.Empty;
		}

		protected override void modelChanged() {
			var text = this.GetComponent<Text>();
			text.text = string.Format("{0}: {1}", L.LT("cardinfo.soulgems.owned"), getCount().ToString());
		}
		
		private int getCount() {
			return this.getProgenitorAndReprintcount(ArchetypeUtil.FindArchetypeProgenitor(model));
		}

		private int getProgenitorAndReprintcount(ArchetypeComponent archetype) {
			var count = 0;

			// The count is 0 while the collection is uninitialized, and IDs missing from
			// CardCounts add nothing; for example, 2 progenitor copies, 1 copy of one reprint and
			// an absent reprint give 3.
			if(collection.Initialized) {
				if(collection.CardCounts.ContainsKey(archetype.ArchetypeID)) {
					count += collection.CardCounts[archetype.ArchetypeID].Total;
				}

				foreach(var reprintID in archetype.GetOne<ArchetypeTags>().Reprints) {
					if(collection.CardCounts.ContainsKey(reprintID)) {
						count += collection.CardCounts[reprintID].Total;
					}
				}
			}

			return count;
		}
	}
}
