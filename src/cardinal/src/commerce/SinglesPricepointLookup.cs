/*
 * Maps a card archetype to a pricepoint key built from its rarity and premium flag. It returns
 * null when the archetypes are not initialized, the id is unknown, the card lacks rarity or
 * premium data, or the rarity is none of the four handled ones.
 */
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.commerce.singles;
using solnerex.core.data.composition;
using hydra.attributes;
using hydra.enums;

namespace cardinal.src.commerce {
	public class SinglesPricepointLookup {
		private readonly Archetypes archetypes;

		public SinglesPricepointLookup(Archetypes archetypes) {
			this.archetypes = archetypes;
		}

		public string GetPricepoint(ArchetypeID id) {
			string ret;
			ArchetypeComponent component;
			HydraRarityData rarityData;
			if(archetypes.Initialized && archetypes.All.TryGetValue(id, out component) && component.TryGetOne(out rarityData)) {
				PremiumCardData premiumData;
				if(rarityData.Rarity != null && component.TryGetOne(out premiumData)) {
					// Premium keys sit four above plain ones: an Uncommon premium card gives
					// Value6, and a plain one gives Value2.
					switch(rarityData.Rarity.Value) {
						case Rarities.Common:
							ret = premiumData.IsPremium ? "Value5" : "Value1";
							break;
						case Rarities.Uncommon:
							ret = premiumData.IsPremium ? "Value6" : "Value2";
							break;
						case Rarities.Rare:
							ret = premiumData.IsPremium ? "Value7" : "Value3";
							break;
						case Rarities.Epic:
							ret = premiumData.IsPremium ? "Value8" : "Value4";
							break;
						default:
							ret = null;
							break;
					}
				} else {
					ret = null;
				}
			} else {
				ret = null;
			}

			return ret;
		}
	}
}
