/*
 * Drives the landing screen's play-area animator from the account's feature locks and three
 * server-backed "show unlock animation" flags. Awake puts each area into its locked animator state
 * when its feature is locked or its unlock animation is still pending. IntroFinished then fires
 * the unlock trigger for each area that is now open and still flagged. The remaining public
 * methods show a one-time PvP unlock prompt that waits for any press, and switch the scene
 * transition click shield on or off.
 */
using System.Collections;
using UnityEngine;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.input;
using cardinal.src.account;
using cardinal.preferences;
using cardinal.src.tutorials;
using cardinal.src.tutorials.commands;
using cardinal.src.campaign.data;
using solnerex.core.settings.serverSettings.definitions;
using cardinal.src.dialogs;
using cardinal.src.scenes.transitions.scenetransitions;
using solnerex.core.localization;
using solnerex.core.commands;
using solnerex.core.util;

namespace cardinal.src.landing
{
	internal class LandingPlaySubAnimator : MonoBehaviour
	{
		private Animator animator;

		[SerializeField]
		private AnimatedPrompt tutorialPrefab;

		[SerializeField]
		private GameObject tutorialAnchor;

		private FeatureLocks featureLocks;

		private CampaignProvider campaign;

		private void Awake() {
			this.campaign = CampaignProvider.Find();
			this.animator = base.GetComponent<Animator> ();
			this.featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks> ();
			bool locked;
			// The pending flag is ORed in so an area that is already unlocked still starts locked
			// and can later play its unlock transition. The parameter is only ever set to true
			// here; when neither condition holds the animator parameter is left as it is.
			if (locked = (this.featureLocks.BattleLocked || Prefs.ShowBattleUnlocksAnim.Get().Get()))
			{
				this.animator.SetBool ("BattleLocked", locked);
			}
			if (locked = (this.featureLocks.ArenaSoloLocked || Prefs.ShowArenaSoloUnlockAnim.Get().Get()))
			{
				this.animator.SetBool ("ArenaSoloLocked", locked);
			}
			if (locked = (this.featureLocks.ArenaVersusLocked || Prefs.ShowArenaVsUnlockAnim.Get().Get()))
			{
				this.animator.SetBool ("ArenaVsLocked", locked);
			}
		}

		/// <summary>
		/// Relies on featureLocks and campaign, so Awake must have run before this is called.
		/// </summary>
		public void IntroFinished() {
			this.showUnlocks ();
		}

		private void showUnlocks() {
			BoolServerSettingDefinition battleSetting = Prefs.ShowBattleUnlocksAnim;
			bool battleLocked = this.featureLocks.BattleLocked;
			// Example: battle unlocked and flag true fires UnlockBattle. With the campaign
			// unfinished, this code leaves the flag set and shows the battle tutorial message
			// instead. The flag is cleared only once the campaign is completed, unless the
			// tutorial command changes the value handed to it.
			if (!battleLocked && battleSetting.Get().Get()) {
				this.animator.SetTrigger ("UnlockBattle");
				if (this.campaign.Completed) {
					Prefs.ShowBattleUnlocksAnim.Set (false);
				} else {
					this.showBattleTutorial ();
				}
			}
			BoolServerSettingDefinition soloSetting = Prefs.ShowArenaSoloUnlockAnim;
			// The arena flags are cleared as soon as their trigger fires, so each of these unlock
			// animations plays once per flag.
			if (!this.featureLocks.ArenaSoloLocked && soloSetting.Get().Get()) {
				this.animator.SetTrigger ("UnlockArenaSolo");
				soloSetting.Set (false);
			}
			BoolServerSettingDefinition versusSetting = Prefs.ShowArenaVsUnlockAnim;
			if (!this.featureLocks.ArenaVersusLocked && versusSetting.Get().Get()) {
				this.animator.SetTrigger ("UnlockArenaVs");
				Prefs.ShowArenaVsUnlockAnim.Set (false);
			}
		}

		private void showBattleTutorial() {
			// Passes the battle flag's current value object together with the localized text key;
			// the message closes itself (Auto).
			CommandUtil.Execute (new ShowTutorialMessage(
				Prefs.ShowBattleUnlocksAnim.Get(),
				(LocalizedString)"tutorial.battle.battleUnlock",
				false,
				TutorialMessageModel.TutorialCloseMethod.Auto));
		}

		public void Event_ShowPvPArenaUnlockTutorial() {
			// The flag is cleared before the prompt is built, so a repeated event does not create
			// a second prompt.
			if (Prefs.ShowAdventurePVPUnlockTutorial)
			{
				Prefs.ShowAdventurePVPUnlockTutorial.Set(false);
				AnimatedPrompt animatedPrompt = Object.Instantiate<AnimatedPrompt>(this.tutorialPrefab);
				animatedPrompt.transform.ParentToAndZero(this.tutorialAnchor.transform);
				AnimatedPrompt.Model modelView = new AnimatedPrompt.Model {
					AutoClose = false,
					HasVO = true,
					Text = (LocalizedString)"tutorial.adventure.pvpUnlock"
				};
				animatedPrompt.Show(modelView);
				// The prompt has AutoClose off, so this coroutine is what closes and removes it.
				base.StartCoroutine(this.waitForTutorial(animatedPrompt));
			}
		}

		/// <summary>
		/// Polls once per frame until any press starts, then waits for the close animation before
		/// destroying the prompt's object.
		/// </summary>
		private IEnumerator waitForTutorial(AnimatedPrompt prompt) {
			var input = InputManager.Find ();
			while (!input.AnyPressStarted) {
				yield return null;
			}
			yield return prompt.CloseAndWait ();
			Destroy(prompt.gameObject);
		}

		/// <summary>
		/// Both handlers pass false as the second argument; FindOrThrow throws if the scene has no
		/// click shield.
		/// </summary>
		public void Event_EnableClickShield() {
			Finder.FindOrThrow<SceneTransitionClickShield>().SetClickShieldStatus(true, false);
		}
		public void Event_DisableClickShield() {
			Finder.FindOrThrow<SceneTransitionClickShield>().SetClickShieldStatus(false, false);
		}
	}
}
