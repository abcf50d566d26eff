/*
 * Sets a sibling tooltip to a localized string formatted with the number of children of the
 * subscribed entity component.
 */
using UZ = UnityEngine;
using solnerex.core.localization;
using solnerex.core.ui.ugui.tooltips;
using solnerex.core.data.composition;
using solnerex.core.match;

namespace cardinal.src.ui.tooltips {
	[UZ.RequireComponent(typeof(StringTooltipSource))]
	public class PlayerPileCountTooltip : VersionedSubscriber<EntityComponent> {
		[UZ.SerializeField]
		private string tooltipString = null;

		private StringTooltipSource source = null;

		protected override void start () {
			base.start();
			// The source is fetched in start, so dirtyUpdate expects start to have run first.
			this.source = this.GetComponent<StringTooltipSource>();
		}

		protected override void dirtyUpdate () {
			source.TooltipString = L.LT(tooltipString, this.model.Children.Count);
		}
	}
}
