/*
 * Moves the player from the landing screen to the profile scene. Start makes the sibling
 * DisableFeatureMediatorButton interactable only when the account has a selected avatar id.
 * LoadScene runs the transition only if a LandingNavigationAuthority is found and is not yet
 * leaving; that lookup also fills navAuthority, which the transition uses later. The transition
 * fetches the profile behind a spinner, logs and stops on failure, and otherwise fades, closes
 * dialogs, changes scene and hands the profile to the ProfileController.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.ids;
using cardinal.src.account;
using solnerex.core.account;
using cardinal.src.profile;
using cardinal.src.profile.messages.commands;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.dialogs;
using cardinal.src.landing;
using solnerex.core.commands;
using solnerex.core.ui.ugui.tooltips;
using solnerex.core.events;
using solnerex.core.util;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.landing
{
	[RequireComponent(typeof(Selectable), typeof(StringTooltipSource))]
	public class ProfileLandingButton : MonoBehaviour
	{

		LandingNavigationAuthority navAuthority;

		void Start()
		{
			var mediator = GetComponent<DisableFeatureMediatorButton>();
			mediator.interactable = Finder.FindOrThrow<AccountProvider> ().Account.GetOne<AccountAvatarData>().SelectedAvatarId != null;
		}

		public void LoadScene ()
		{
			if (Finder.TryFind (out navAuthority) && !navAuthority.Leaving) {
				CommandUtil.Execute (transition ());
			}
		}

		protected IEnumerator transition ()
		{
			var accountProvider = Finder.FindOrThrow<AccountProvider> ();
			var getProfileCmd = new GetProfile(accountProvider.Account);
			yield return getProfileCmd.WithSpinner ();
			if (!getProfileCmd.Status().Succeeded) {
				Debug.LogError("Failed to get profile for local player: " + getProfileCmd.Status());
				yield break;
			}


			// Leaving is signalled only after a successful fetch, so a failed fetch leaves the
			// landing screen usable.
			navAuthority.SignalLeaving ();

			LoadFadeUGUI fader;
			if (Finder.TryFind (out fader)) {
				fader.Fade ();
			}
			
			transform.DispatchEvent (new CloseDialogRequest ());
			yield return null;

			yield return new ChangeScene (SceneName.Profile);

			Finder.FindOrThrow<ProfileController>().SetupProfile(getProfileCmd.Profile);
		}
	}
}
