/*
 * Shows a ranked icon and name for either the profile's current rank or its yearly best, chosen by
 * type. The current rank is computed by RankProvider from legend rank and progress, while the best
 * is wrapped from YearlyBestRank as a ConstellationRank.
 */
using cardinal.src.ranked;
using cardinal.src.versus.UI;

using UnityEngine;
using UnityEngine.UI;

using solnerex.core.data.composition;

using System;

using solnerex.core.data;
using solnerex.core;

using cardinal.src.profile;
using cardinal.src.profile.data;


namespace cardinal.src.profile.rendering {

	internal class RankedStatsRenderer : VersionedSubscriber<ProfileData> {
		[SerializeField] private Text text = null;
		[SerializeField] private RankedIconImageLoader image = null;
		[SerializeField] private RankedStatsType type;

		private RankProvider ranked;

		public enum RankedStatsType {
			Current,
			Best
		}

		protected override void start() {
			base.start();
			Finder.FindOrThrow(out this.ranked);
		}

		private String legendString = "profile.ranked.legendrank";

		protected override void dirtyUpdate () {
			IRank constellation = this.ranked.CalculateRank(this.model.Profile.Ranked.LegendRank, this.model.Profile.Ranked.RankedProgress);

			var constellationRank = new ConstellationRank();
			constellationRank.Constellation = this.model.Profile.Ranked.YearlyBestRank;
			IRank Yearlybest = constellationRank; 

			IRank rank = this.type == RankedStatsType.Current 
				? constellation
				: Yearlybest;


			// A rank with no valid constellation name is replaced by a LegendaryRank built from
			// LegendRank.
			if(RankUtil.RankToConstellationName(rank) == RankUtil.ConstellationNames.INVALID) {
				rank = new LegendaryRank(this.model.Profile.Ranked.LegendRank);
			}

			image.Load(rank);

			// The legend-rank text with its number is used only for the current rank; the best
			// rank always shows its rank name.
			if(rank.IsLegend && this.type == RankedStatsType.Current) {
				text.text = string.Format(L.LT(this.legendString), this.model.Profile.Ranked.LegendRank.ToString());
			} else {
				text.text = RankUtil.RankToName(rank);
			}
		}
	}
}
