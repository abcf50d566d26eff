/*
 * Renders the ranked season timer dialog: the rank number, a countdown to the season's end and a
 * monthly reward card. dataChanged refreshes the rank label from RankData and copies the current
 * monthly card into the dialog's RankedSeasonTimerDialogData. The countdown stays blank until two
 * days remain, then ticks every tenth of a second.
 */
namespace cardinal.src.ranked.SeasonTimer {
	using core.src.platform;
	using solnerex.core.archetypes;
	using solnerex.core.session;
	using solnerex.core.settings.serverSettings.definitions;
	using solnerex.core.wargServer;
	using hydra.enums;
	using localization;
	using preferences;
	using System;
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;

	partial class RankedSeasonTimerRenderer : Subscriber {
		[SerializeField] Text rankNumberLabel;
		[SerializeField] Text daysLeftText;
		[SerializeField] Text countdownTimer;
		[SerializeField] GameObject cardAnchor;
		[SerializeField] GameObject unknownMonthlyCardObject;

		GameObject monthlyCardObject;

		/// <summary>
		/// Threshold below which the countdown becomes visible; above it the timer label is kept
		/// empty.
		/// </summary>
		static readonly TimeSpan showAtTimespan = TimeSpan.FromDays(2);
		ArchetypeComponent monthlyCard;

		[SerializeField] OnDemandPlatformPrefab rewardPrefab;

		protected override void dataChanged() {
			updateRank(this.data.GetOne<RankData>().Current);
			pushMonthlyCardToTimer();
		}

		void Awake() {
			countdownTimer.text = string.Empty;
			StartCoroutine(waitForRankData());
		}

		void updateRank(IRank rank) {
			// Legend ranks have no number, so the label is cleared for them.
			if (rank.IsLegend == false) {
				string displayRank = RankUtil.RankToNumber(rank);
				rankNumberLabel.text = displayRank;
			} else {
				rankNumberLabel.text = string.Empty;
			}
		}

		/// <summary>
		/// In its first phase, while more than two days remain, it blanks the label and sleeps
		/// until the two-day mark, then re-reads server time and loops if the mark is still ahead.
		/// For example, with 5 days left it waits 3 days and checks again. The while loop exits
		/// early if the label is destroyed.
		/// </summary>
		IEnumerator maintainCountdownTimer(WargTime expiration, SessionProvider session) {
			TimeSpan remaining = expiration - session.Session.ServerTimeNow();

			while (remaining > showAtTimespan && countdownTimer != null) {
				countdownTimer.text = string.Empty;
				yield return new WaitForSeconds((float)(remaining - showAtTimespan).TotalSeconds);
				remaining = expiration - session.Session.ServerTimeNow();
			}

			daysLeftText.text = L.LT("ranked.timerdialog.countdown");

			// In the second phase it refreshes every 0.1 s while time remains, the session is
			// initialized and the label still exists.
			while (remaining > TimeSpan.Zero && session.Initialized && countdownTimer != null) {
				displayCountdown(countdownTimer, remaining);
				yield return new WaitForSeconds(0.1f);
				remaining = expiration - session.Session.ServerTimeNow();
			}

			// It ends on 00:00:00 when the session is still up; otherwise the label is cleared.
			if (session.Initialized) {
				displayCountdown(countdownTimer, TimeSpan.Zero);
			} else {
				countdownTimer.text = string.Empty;
			}
		}

		void displayCountdown(Text label, TimeSpan time) {
			if (label != null) {
				// Hours are total hours, floored, so the field can pass 24: 1 day 2 h 5 min 9 s
				// shows "26:05:09". Minutes and seconds are the components left after whole hours.
				label.text = string.Format("{0:00}:{1:00}:{2:00}", Mathf.FloorToInt((float)time.TotalHours), time.Minutes, time.Seconds);
			}
		}


		/// <summary>
		/// When a monthly card is set, a reward prefab is instantiated under cardAnchor and given
		/// the card's composition. It then replaces the unknown-card placeholder. In every case the
		/// card, possibly null, is pushed to the dialog data.
		/// </summary>
		void updateMonthlyCard() {
			if (monthlyCard != null) {
				monthlyCardObject = Instantiate(rewardPrefab.GetPrefab());
				GameObjectUtil.ParentToAndZero(monthlyCardObject, cardAnchor.transform);
				var provider = monthlyCardObject.GetComponent<SubscriptionProvider>();
				provider.Data = monthlyCard.Composition;
				cardAnchor.SetActive(true);
				unknownMonthlyCardObject.SetActive(false);
			}
			pushMonthlyCardToTimer();
		}

		/// <summary>
		/// Does nothing when no data is bound or the data has no RankedSeasonTimerDialogData.
		/// </summary>
		void pushMonthlyCardToTimer() {
			RankedSeasonTimerDialogData timerData;
			if (this.data != null && this.data.TryGetOne(out timerData)) {
				timerData.MonthlyCard = monthlyCard;
			}
		}
	}
}
