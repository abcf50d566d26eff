/*
 * Command that resigns from the selected gauntlet and reports the outcome in Resigned. Forced or
 * expired runs resign at once; otherwise the resign endorser may deny the request. After
 * resigning, it shields clicks. It then either reports expiry and returns to the main menu, or
 * claims the gauntlet rewards if the session is initialized.
 */
using solnerex.core.asynctournament;
using solnerex.core.commands;

using cardinal.src.scenes.transitions.scenetransitions;

using System.Collections;

using UnityEngine;

using cardinal.src.util;

using ui = cardinal.src.ui.commands;

namespace cardinal.src.gauntlet {
	public class ResignGauntlet : Command {
		private readonly bool forced;

		public bool Resigned {
			get;
			private set;
		}

		public ResignGauntlet() : this(false) {}
		public ResignGauntlet(bool forced) {
			this.forced = forced;
		}

		private static bool shouldBail(AsyncTournamentsProvider provider) {
			// Counts as expired only when a tournament is selected and its state is Expired.
			return provider.SelectedTournament != null && provider.GetTournamentState(provider.SelectedTournamentID) == States.Expired;
		}

		protected override IEnumerator execute() {
			var provider = AsyncTournamentsProvider.Find();

			if(forced) {
				Resigned = true;
			} else if(shouldBail(provider)) {
				Resigned = true;
			} else {
				var endorser = solnerex.core.Finder.FindOrThrow<ResignGauntletEndorser>();
				var request = new ResignGauntletRequest();

				yield return endorser.Endorse(request);

				Resigned = !request.Denied;
			}

			if(Resigned) {
				var shields = solnerex.core.Finder.TryFind<SceneTransitionClickShield>();

				if(shields != null) {
					shields.SetClickShieldStatus(true);
				}

				// Evaluated again here, after any wait for endorsement, so expiry also applies to
				// forced resigns.
				if(shouldBail(provider)) {
					Debug.Log("bailing resign");

					yield return new ui.commands.ShowError("draftError.title", "matchmaking.error.ScheduledDraftExpired");
					yield return new ChangeScene(SceneName.MainMenu, true, true).Execute();
				} else {
					var sessionProvider = solnerex.core.data.providers.DataProvider.Get<solnerex.core.session.SessionProvider>();
					// Without an initialized session the command ends here, with the click shield
					// still on and nothing claimed.
					if (!sessionProvider.Initialized) yield break;
					Debug.Log("claiming gauntlet from resign");
					yield return solnerex.core.Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>().Execute(new ClaimGauntletRewards(true).InterruptOnDisconnect());
				}
			}
		}
	}
}
