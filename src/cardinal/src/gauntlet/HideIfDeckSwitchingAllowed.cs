/*
 * Deactivates its game object when the selected tournament's run allows deck switching, and
 * activates it otherwise, including when none is selected.
 */
using solnerex.core.asynctournament;

using UnityEngine;

namespace cardinal.src.gauntlet {
	public class HideIfDeckSwitchingAllowed : MonoBehaviour {
		// Use this for initialization
		void Awake () {
			var currentTournament = AsyncTournamentsProvider.Find().SelectedTournament;

			if(currentTournament != null && currentTournament.Run.AllowDeckSwitching) {
				gameObject.SetActive(false);
			} else {
				gameObject.SetActive(true);
			}
		}
	}
}
