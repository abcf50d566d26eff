/*
 * Opens battle deck selection when play is pressed. Presses are ignored while an earlier selection
 * command is still running or the landing navigator is leaving.
 */
using UnityEngine;
using cardinal.preferences;
using cardinal.src.deck.selection;
using cardinal.src.scenes.transitions.scenetransitions;
using solnerex.core.commands;
using cardinal.src.util;
using solnerex.core.settings.playerPrefs.definitions;
using cardinal.src.campaign.data;

namespace cardinal
{
	public class PlayGameButton : MonoBehaviour
	{
		private Command deckSelect;

		private bool busy
		{
			get { return deckSelect != null && !deckSelect.Completed; }
		}

		public void JoinGame(bool isPvP)
		{
			LandingNavigationAuthority navigator;
			if (!busy && solnerex.core.Finder.TryFind(out navigator) && !navigator.Leaving)
			{
				CampaignProvider progress = CampaignProvider.Find();

				bool showEarlyPVPTooltip = Prefs.ShowEarlyPVPWarning.Get();
				// The early-PvP flag is true only for a PvP join while the warning pref is still
				// set and the campaign is unfinished. The pref is then cleared, so later joins
				// pass false.
				bool isEarlyPVP = !showEarlyPVPTooltip || progress.Completed ? false : isPvP;

				if (showEarlyPVPTooltip)
				{
					Prefs.ShowEarlyPVPWarning.Set(false);
				}

				Debug.Log("PlayGameButton: JoinGame");
				deckSelect = new ShowBattleDeckSelect(null, isEarlyPVP).InterruptOnDisconnect();
				deckSelect.Execute();
			}
		}
	}
}
