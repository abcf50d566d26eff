/*
 * Quest tooltip area that chooses one of four prefabs by whether the data is a breadcrumb and
 * whether the current platform equals PlatformPhone, then hands the quest's composition to the
 * created tooltip's SubscriptionProvider.
 */
using solnerex.core.data.composition;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;
using cardinal.src.dailyGoals.data;
using solnerex.core.platform;

namespace cardinal.src.ui.tooltips
{
	public class QuestTooltipArea : GenericTooltipArea<QuestTooltipData> {
		/// <summary>
		/// Compared with PlatformUtil.CurrentPlatform in Prefab; any other value selects the
		/// non-phone prefabs.
		/// </summary>
		const uint PlatformPhone = 2u;

		[SerializeField] SubscriptionProvider fullPrefab;
		[SerializeField] SubscriptionProvider breadcrumbPrefab;

		[SerializeField] SubscriptionProvider fullPrefabPhone;
		[SerializeField] SubscriptionProvider breadcrumbPrefabPhone;

		protected override GameObject Prefab {
			get {
				if(data.IsBreadcrumb) {
					switch(PlatformUtil.CurrentPlatform) {
						case PlatformPhone:
							return breadcrumbPrefabPhone.gameObject;
						default:
							return breadcrumbPrefab.gameObject;
					}
				} else {
					switch(PlatformUtil.CurrentPlatform) {
						case PlatformPhone:
							return fullPrefabPhone.gameObject;
						default:
							return fullPrefab.gameObject;
					}
				}
			}
		}

		/// <summary>
		/// All three links must be non-null, because setTooltipData reads Composition through
		/// QuestData.
		/// </summary>
		protected override bool isDataValid() {
			return 
				this.data != null && 
				this.data.QuestData != null && 
				this.data.QuestData.Composition != null;
		}

		protected override void setTooltipData() {
			this.tooltip.GetComponent<SubscriptionProvider>().Data = this.data.QuestData.Composition;
		}
	}
}
