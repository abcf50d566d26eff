/*
 * A button that opens the ranked season dialog for the displayed profile. It computes the rank
 * from the profile's legend rank and ranked progress and forces the dialog past its usual checks.
 * While a dialog it started is running, further clicks are ignored. The dialog prefab is requested
 * at start, and the result of that request is discarded.
 */
namespace cardinal.src.ranked.SeasonTimer {
	using account;
	using solnerex.core;
	using solnerex.core.account;
	using solnerex.core.ui.ugui.tooltips;
	using System.Collections;
	using UnityEngine;
	using solnerex.core.commands;
	using cardinal.src.prefabs;
	using cardinal.src.ui.commands;
	using cardinal.src.ranked;
	using cardinal.src.profile.data;

	class ShowRankedSeasonDialogButton : Subscriber<ProfileData> {
		StringTooltipSource tooltip;
		AccountProvider accountProvider;
		RankProvider ranked;

		bool interactable = true;

		protected override void start() {
			base.start();

			CommonDialogs.Find().GetPrefabAsync((StringStruct)"RankDialog");
			Finder.FindOrThrow(out ranked);

			tooltip = GetComponent<StringTooltipSource>();
		}

		protected override void modelChanged() {
			if (accountProvider == null) {
				Finder.FindOrThrow(out accountProvider);
			}
			updateTooltipStatus();
		}

		void updateTooltipStatus() {
			// Clears the tooltip only for someone else's profile; on the player's own profile the
			// tooltip keeps its text.
			if (tooltip != null && !model.IsSelf) {
				tooltip.TooltipString = string.Empty;
			}
		}

		public void ShowDialog() {
			if (model != null && interactable) {
				IRank rank = ranked.CalculateRank(model.Profile.Ranked.LegendRank, model.Profile.Ranked.RankedProgress);

				StartCoroutine(disableUntilDialogClosed(new ShowRankedSeasonCountdownDialog(rank, true, false)));
			}
		}

		/// <summary>
		/// interactable stays false until the command reports Completed, which is polled once per
		/// frame, so repeated clicks cannot start a second dialog.
		/// </summary>
		IEnumerator disableUntilDialogClosed(ShowRankedSeasonCountdownDialog dialog) {
			interactable = false;

			CommandUtil.Execute(dialog);
			while (!dialog.Completed) {
				yield return null;
			}

			interactable = true;
		}
	}
}
