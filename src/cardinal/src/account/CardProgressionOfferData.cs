/*
 * Wraps the account's card-progression offer attribute, returning either the raw serializable
 * value or a converted CardProgressionOffer that is cached until the attribute's version changes.
 */
using cardinal.src.cardProgression;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.src.account {
	public class CardProgressionOfferData : VersionedDataComponent {
		public CardProgressionOffer Offer {
			get {
				updateOffer();
				return offer;
			}
		}

		public SerializableCardProgressionOffer SerializedOffer {
			get {
				updateOffer();
				return attribute.Value;
			}
		}

		/// <summary>
		/// The cast runs only when the attribute's version differs from the one last seen;
		/// cachedOffer starts at 0, so conversion first happens once the version is not 0.
		/// </summary>
		private void updateOffer() {
			if (cachedOffer != attribute.Version) {
				cachedOffer = attribute.Version;
				offer = (CardProgressionOffer)attribute.Value;
			}
		}

		public CardProgressionOfferData(ReadOnlyAttribute<SerializableCardProgressionOffer> attribute) {
			this.attribute = attribute;
		}

		private readonly ReadOnlyAttribute<SerializableCardProgressionOffer> attribute;

		private CardProgressionOffer offer;
		private ulong cachedOffer;

		public override ulong Version {
			get { return base.Version + attribute.Version; }
		}
	}
}
