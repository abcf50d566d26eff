/*
 * Drives the social sidebar and chat panel by setting two bool parameters on one Animator. It also
 * clears the shared selected-friend model when the menu closes. Awake resolves the switchboard and
 * social provider, and update forces the menu closed when a switchboard change makes SocialUtil
 * reject display. Showing or hiding goes through Event_SetMenuActive, which first lazily
 * instantiates the friends list and activates the sidebar. An outer dismiss click runs the
 * setMenuState coroutine: it closes only the chat if chat is open, otherwise it waits for any open
 * dialog's animation before closing the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.social.data;
using solnerex.core;
using solnerex.core.data;
using System.Collections.Generic;
using System.Collections;
using solnerex.core.commands;
using solnerex.core.switchboard;
using cardinal.src.social.provider;
using cardinal.src.social.provider.components;

namespace cardinal.src.social
{
	public class DisplaySocialMenu : Subscriber<SelectedData<Friend>>
	{
		[SerializeField]
		private Animator socialMenuAnimator;

		[SerializeField]
		private List<SocialDialogAnimatorController> socialDialogList;

		[SerializeField]
		private GameObject friendsSidebar;

		[SerializeField]
		private TriggeredInstantiator instantiator;

		private GameObject friendsListPrefab;
		private ISocialProvider socialProvider;

		[SerializeField]
		private string menuToggleBoolParamater = "SocialOn";
		[SerializeField]
		private string chatToggleBoolParameter = "ChatOn";

		/// <summary>
		/// Both properties read the Animator parameters back, so the Animator, not a field, holds
		/// the displayed state.
		/// </summary>
		public bool MenuDisplayed { get { return socialMenuAnimator.GetBool(menuToggleBoolParamater); } }
		public bool ChatDisplayed { get { return socialMenuAnimator.GetBool(chatToggleBoolParameter); } }


		private void Awake()
		{
			Finder.FindOrThrow<FeatureSwitchboard>(out bulwark);
			Finder.FindOrThrow<ISocialProvider>(out socialProvider);

			// UpdateSocialStatus is optional: it is enabled when found and skipped otherwise,
			// unlike the two required lookups above.
			var component = Finder.TryFind<UpdateSocialStatus>();
			if (component != null) component.enabled = true;
		}

		private FeatureSwitchboard bulwark;
		/// <summary>
		/// Compared with bulwark.Version each frame, so the display check runs once per switchboard
		/// change rather than every frame.
		/// </summary>
		private ulong cachedBulwarkVersion;
		protected override void update()
		{
			if (bulwark != null && bulwark.Version != cachedBulwarkVersion)
			{
				cachedBulwarkVersion = bulwark.Version;

				// This path only ever hides the menu; a version change never opens it.
				if (!SocialUtil.ShouldDisplaySocialSystem(socialProvider))
				{
					Event_SetMenuActive(false);
				}
			}
		}

		public void SetChatActive(bool shouldDisplayChat)
		{
			SocialClickShieldExposer.ToggleClickShield(shouldDisplayChat); 
			socialMenuAnimator.SetBool(chatToggleBoolParameter, shouldDisplayChat);
		}

		public void Event_ToggleMenu()
		{
			Event_SetMenuActive(!MenuDisplayed); 
		}

		public void Event_SetMenuActive(bool shouldDisplayMenu)
		{

			// The friends list is created on the first call, whether showing or hiding, and reused
			// afterwards.
			if (friendsListPrefab == null)
			{
				friendsListPrefab = instantiator.Instantiate();
			}

			SocialClickShieldExposer.ToggleClickShield(shouldDisplayMenu);

			// On initial SetActive(true) the script's Start call attaches the proper SocialDialogAnimatorController, enabling us to get the proper
			// AnimationClipInfo. However, on initial hide, the animation has not finished playing and we get an IndexOutOfRangeException
			// so we check to see if contents are active.
			if (!friendsSidebar.activeSelf)
			{
				if (shouldDisplayMenu)
				{
					friendsSidebar.SetActive(true);
				}
			}

			socialMenuAnimator.SetBool(menuToggleBoolParamater, shouldDisplayMenu);

			// Selection is cleared only when hiding; showing keeps whatever is selected.
			clearSelectedItem(!shouldDisplayMenu);
		}

		public void Event_OnOuterDismissClick()
		{
			CommandUtil.Execute(setMenuState(false));
		}

		/// <summary>
		/// With chat open, only the chat parameter changes and the menu stays up, so a second
		/// dismiss is what closes the menu. The click shield is dropped in both branches.
		/// </summary>
		private IEnumerator setMenuState(bool menuState)
		{
			if (socialMenuAnimator.GetBool(chatToggleBoolParameter))
			{
				socialMenuAnimator.SetBool(chatToggleBoolParameter, menuState);
			}
			else
			{
				yield return CommandUtil.Execute(checkDialogOpen());
				socialMenuAnimator.SetBool(menuToggleBoolParamater, menuState);
				clearSelectedItem(!menuState);
			}
			SocialClickShieldExposer.ToggleClickShield(false);
		}

		private void clearSelectedItem(bool shouldClearSelectedItem)
		{
			if (shouldClearSelectedItem)
			{
				model.Selected = null;
			}
		}

		/// <summary>
		/// Takes the first open dialog in list order and waits the number of seconds its
		/// GetActiveAnimationClipInfo returns; with none open the coroutine ends without waiting.
		/// </summary>
		private IEnumerator checkDialogOpen()
		{
			SocialDialogAnimatorController openSocialDialog = null;
			for (int i = 0; i < socialDialogList.Count; i++)
			{
				if (socialDialogList[i].Open)
				{
					openSocialDialog = socialDialogList[i];
					break;
				}
			}
			if (openSocialDialog != null)
			{
				yield return new WaitForSeconds(openSocialDialog.GetActiveAnimationClipInfo());
			}
		}
	}
}
