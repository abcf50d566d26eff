/*
 * Shows the selected card set's collection completion as a whole percentage, summing collected and
 * maximum card counts over each rarity entry that parses to a valid Rarities value.
 */
using UnityEngine;
using UnityEngine.UI;

using solnerex.core.data.composition;
using cardinal.src.profile;
using cardinal.src.profile.data;
using cardinal.src.data;

using hydra.enums;

namespace cardinal.src.profile.rendering {

	internal class ProfileCollectionRaritySummer : VersionedSubscriber<SelectedCardSetData> {
		[SerializeField] private Text percentLabel = null;

		protected override void dirtyUpdate() {
			Rarities[] rarities = new [] { Rarities.Common, Rarities.Uncommon, Rarities.Rare, Rarities.Epic};

			Profile profile = this.model.Composition.GetOne<ProfileData>().Profile;
			float collected = 0;
			float max = 0;

			var countByRarity = profile.Collection.Sets[this.model.SelectedCardSetIndex].countByRarity;

			if(countByRarity == null) {
				Debug.LogError("There is not countByRarity property in CollectionSetStats", this.gameObject);
			} else { 
				foreach(var countByRarityIndex in  profile.Collection.Sets[this.model.SelectedCardSetIndex].countByRarity) {
					Rarities rarityEnum;
					// Entries whose rarity string doesn't parse, or parses to Invalid, are left
					// out of both sums.
					if(EnumUtil.TryParse(countByRarityIndex.rarity, out rarityEnum) && rarityEnum != Rarities.Invalid) {
						collected += countByRarityIndex.collected;
						max += countByRarityIndex.max;
					}
				}
			}

			// The result is floored, not rounded: 37 of 120 gives 30.83 and shows 30%.
			float percent = Mathf.Floor( collected / max * 100);

			this.percentLabel.text = string.Format("{0}%", percent);
		}
	}
}
