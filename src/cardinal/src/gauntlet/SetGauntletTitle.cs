/*
 * Fills the title text with the selected tournament's display title and falls back to its name
 * when that text is empty; with no selection the text is left unchanged.
 */
using solnerex.core.asynctournament;
using solnerex.core.tournament;
using solnerex.core.localization;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.gauntlet {
	public class SetGauntletTitle : MonoBehaviour {
		[SerializeField]
		private Text titleText;

		private void Start () {
			var tournaments = AsyncTournamentsProvider.Find();
			var currentTournament = tournaments.SelectedTournament;

			if(currentTournament != null) {
				titleText.text = currentTournament.Title.DisplayText;

				if(CollectionUtil.IsEmpty(titleText.text)) {
					titleText.text = currentTournament.Name;

				}
			}
		}
	}
}
