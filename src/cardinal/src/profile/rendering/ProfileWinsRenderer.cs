/*
 * Shows lifetime wins from either the arena or the ranked stats, picked by the serialized source,
 * inserted into the localized total-wins string.
 */
using UnityEngine;
using UnityEngine.UI;

using cardinal.src.profile;
using cardinal.src.profile.data;

using System;

namespace cardinal.src.profile.rendering {
	internal class ProfileWinsRenderer : VersionedSubscriber <ProfileData> {
		[SerializeField] private Text text = null;
		[SerializeField] private WinCountSource source = WinCountSource.BestRanked;

		private String totalWinsLoc = "profile.ranked.totalwins";

		private enum WinCountSource {
			BestArena,
			BestRanked
		}

		protected override void dirtyUpdate () {
			UInt32 amount = 0;

			switch (source) {
			case WinCountSource.BestArena:
				amount = this.model.Profile.Arena.LifetimeWins;
				break;
			case WinCountSource.BestRanked:
				amount = this.model.Profile.Ranked.LifetimeWins;
				break;
			}

			// The count is passed as a string to fill the format's placeholder.
			text.text = string.Format(L.LT(totalWinsLoc), amount.ToString());
		}
	}
}
