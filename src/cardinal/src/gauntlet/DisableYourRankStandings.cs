/*
 * Hides the button in Awake, then on each model change shows it only when the leaderboard has a
 * standing for the player.
 */
using solnerex.core.data.composition;

namespace cardinal.src.gauntlet {
	public class DisableYourRankStandings : Subscriber<TopRankedLeaderboardData> {

		[UnityEngine.SerializeField]
		UnityEngine.GameObject button;

		private void Awake() {
			button.SetActive(false);
		}

		protected override void modelChanged() {
			base.modelChanged();
			button.SetActive(model.Leaderboard.PlayerStanding != null);
		}
	}
}
