/*
 * Shows one rarity's progress in the selected card set: an Animator fill from collected over max,
 * a collected/max count shown only while the pointer is over this object, and a tooltip with the
 * set's stored percentage for that rarity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using solnerex.core.data.composition;
using solnerex.core.ui.ugui.tooltips;

using cardinal.src.profile;
using cardinal.src.profile.data;
using cardinal.src.data;

using hydra.enums;

namespace cardinal.src.profile.rendering {

	internal class ProfileCollectionSetRarity : VersionedSubscriber<SelectedCardSetData>, IPointerEnterHandler, IPointerExitHandler {
		[SerializeField] private Animator animator = null;
		[SerializeField] private Text text = null;
		[SerializeField] private StringTooltipSource tooltip = null;
		[SerializeField] private Rarities Rarity = Rarities.Common;

		private readonly string ProgressValue = "ProgressValue";

		protected override void start() {
			base.start();
			// The count text starts hidden; the pointer enter and exit handlers toggle it on and
			// off.
			this.text.gameObject.SetActive(false);
		}

		public void OnPointerEnter(PointerEventData eventData) {
			this.text.gameObject.SetActive(true);
		}

		public void OnPointerExit(PointerEventData eventData) {
			this.text.gameObject.SetActive(false);
		}

		protected override void dirtyUpdate() {
			Profile profile = this.model.Composition.GetOne<ProfileData>().Profile;
			float collected = 0;
			float max = 0;

			var countByRarity = profile.Collection.Sets[this.model.SelectedCardSetIndex].countByRarity;

			if(countByRarity == null) {
				Debug.LogError("There is no countByRarity property in CollectionSetStats", this.gameObject);
			} else {
				foreach(var countByRarityIndex in countByRarity) {
					Rarities rarityEnum;
					// Counts are assigned, not summed, so if several entries parse to this rarity
					// the last one wins; with no match both stay 0.
					if(EnumUtil.TryParse(countByRarityIndex.rarity, out rarityEnum) && rarityEnum == this.Rarity) {
						collected = countByRarityIndex.collected;
						max = countByRarityIndex.max;
					}
				}
			}

			// The tooltip percentage is read from PercentByRarity rather than derived from the
			// counts used below.
			this.tooltip.TooltipString =  string.Format("{0} : {1:P0}", L.LT(string.Format("enum.hydra.enums.Rarities.{0}", this.Rarity)), profile.Collection.Sets[this.model.SelectedCardSetIndex].PercentByRarity[this.Rarity]);

			// With 12 of 40 collected, the bar gets 0.3 and the text reads 12/40.
			this.animator.SetFloat(this.ProgressValue, collected / max);
			this.text.text = string.Format("{0}/{1}", collected, max);
		}
	}
}
