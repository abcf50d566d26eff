/*
 * In ranked matches, shows the rank of the subscribed entity's owning player with an icon, a
 * number label and a tooltip; otherwise it clears and hides the rank display.
 */
using solnerex.core;
using solnerex.core.match;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.ranked;
using cardinal.src.versus.UI;
using solnerex.core.ui.ugui.tooltips;

namespace cardinal.src.match.UI {
	public class RankRenderer : VersionedSubscriber< EntityComponent > {
		[SerializeField]
		private Text label;

		[SerializeField]
		private GameObject root;

		[SerializeField]
		private RankedIconImageLoader image;

		[SerializeField]
		private StringTooltipSource tooltip;

		private HydraMatchData match;

		/// <summary>
		/// Starts empty and hidden until the first update.
		/// </summary>
		private void Awake() {
			label.text = string.Empty;
			root.SetActive( false );
		}

		protected override void start() {
			base.start();
			match = Finder.FindOrThrow< HydraMatchData >();
		}

		protected override void dirtyUpdate() {
			if ( match.Options.IsRanked ) {
				// The rank is looked up in the match options by the model's owning player ID.
				var rankForPlayer = match.Options.GetRank( model.OwningPlayerID );
				image.Load( rankForPlayer );
				root.SetActive( true );
				tooltip.TooltipString = ( string )RankUtil.RankToTooltip( rankForPlayer );
				label.text = RankUtil.RankToNumber( rankForPlayer );
			} else {
				label.text = string.Empty;
				root.SetActive( false );
			}
		}
	}
}
