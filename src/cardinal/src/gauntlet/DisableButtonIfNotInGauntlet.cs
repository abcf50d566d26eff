/*
 * Once, in Awake, shows the toggle if a tournament is selected and its progress has at least one
 * win or loss, and hides it otherwise.
 */
using solnerex.core.asynctournament;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.gauntlet {
	public class DisableButtonIfNotInGauntlet : MonoBehaviour {
		[SerializeField] Toggle button;

		private void Awake() {
			AsyncTournamentsProvider provider = AsyncTournamentsProvider.Find();
			var selected = provider.SelectedTournamentID;
			if (selected != null) {
				AsyncTournamentProgress tournament = provider.GetTournamentProgress(selected);
				if (tournament != null && tournament.Wins + tournament.Losses > 0) {
					//We're in the standings so we want this button
					button.gameObject.SetActive(true);
					return;
				}
			}

			button.gameObject.SetActive(false);
		}
	}
}
