/*
 * Starts story mode from the landing screen. It claims landing navigation once, starts the fade
 * and asks open dialogs to close. On the next frame it either runs the opening avatar-pick flow,
 * or resets campaign configuration conditions and loads the campaign scene.
 */
using System.Collections;
using cardinal.src.account;
using cardinal.src.campaign.data;
using cardinal.src.scenes.transitions.scenetransitions;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.events;
using UnityEngine;

namespace cardinal.src.landing
{
	public class StoryLandingButton : MonoBehaviour
	{
		public void LoadScene() {
			// The Leaving check keeps a second tap from starting another transition; without a
			// navigation authority nothing happens.
			if (Finder.TryFind<LandingNavigationAuthority>(out var nav) && !nav.Leaving)
			{
				nav.SignalLeaving();
				StartCoroutine(transition());
			}
		}
		
		private IEnumerator transition() {
			if (Finder.TryFind<LoadFadeUGUI>(out var fader))
			{
				fader.Fade();
			}
			transform.DispatchEvent(new cardinal.src.dialogs.CloseDialogRequest());
			// Waiting one frame lets the fade and dialog close begin before the scene work starts.
			yield return null;
			
			var campaign = Finder.FindOrThrow<CampaignProvider>();
			var account = Finder.FindOrThrow<AccountProvider>();
			var storyWatched = campaign.ScenarioAtIndex(0, 0, 0).Completed;
			// A player who has not completed the first scenario, or has no selected avatar, goes
			// through avatar picking first.
			if (storyWatched == false || account.Account.GetOne<AccountAvatarData>().SelectedAvatarId == null)
			{
				CommandUtil.Execute(new cardinal.src.profile.messages.commands.OpeningAvatarPickFlow());
			}
			else
			{
				CampaignProvider.Find().ResetCampaignConfigurationConditions();
				CommandUtil.Execute(new ChangeScene(SceneName.Campaign));
			}
		}
	}
}
