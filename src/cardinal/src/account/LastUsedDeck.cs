/*
 * Reads the account's list of last-used deck IDs and finds where a given deck sits in it, falling
 * back to the deck's original campaign definition ID when its own ID is absent.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.deck;
using hydra.attributes;

namespace cardinal.src.account {
	public class LastUsedDeck : VersionedDataComponent {
		/// <summary>
		/// Returns -1 for a null or empty list or when neither ID matches; otherwise the first
		/// matching position, e.g. list [A, B] with the deck's ID B yields 1.
		/// </summary>
		public int IndexOf(DeckComponent deck) {
			if (attribute.Value == null || attribute.Value.Length == 0) {
				return -1;
			}
			int index = -1;
			for (int i = 0; i < attribute.Value.Length; i++) {
				if (deck.DeckID == attribute.Value[i]) {
					index = i;
					break;
				}
			}

			if (index < 0) {
				// Reached only when the deck's own ID is not in the list; a null original
				// definition leaves the result at -1.
				var origId = deck.GetOne<CampaignDeckData>().OrigDeckDefinition;
				if (origId != null) {
					for (int i = 0; i < attribute.Value.Length; i++) {
						if (origId == attribute.Value[i]) {
							index = i;
							break;
						}
					}
				}
			}
			return index;
		}

		/// <summary>
		/// A null attribute value is returned as a new empty array, so callers can iterate without
		/// a null check.
		/// </summary>
		public solnerex.core.deck.DeckID[] DeckIDs { get { return attribute.Value ?? new solnerex.core.deck.DeckID[0]; } }

		private readonly ReadOnlyAttribute<DeckID[]> attribute;

		public LastUsedDeck(ReadOnlyAttributes attributes) {
			attribute = attributes.GetAttribute<DeckID[]>(HydraAttributes.LastUsedDeck);
		}

		public override ulong Version { get { return base.Version + attribute.Version; } }
	}
}
