/*
 * When soul mode turns on, shows a one-time soul gems prompt, but only if ShowSoulTrapGuide is
 * set, no SoulSummon quest exists, and the commerce provider reports enough extras. It clears the
 * preference, activates the marker, shows the message, and on the next press clears the message,
 * destroys the marker's children and hides it.
 */
using cardinal.src.cardsScreen.data;
using cardinal.src.tutorials;
using System.Collections;
using UnityEngine;

namespace cardinal.src.cardsScreen {
	class SoulTrapGuide : VersionedSubscriber<SoulMode> {
		[SerializeField]
		Instantiator soulModeDoinker;

		TutorialMessageControl tutorialControl;

		/// <summary>
		/// A fixed threshold that is not serialized. For example, 9 extras show nothing and 10 show
		/// the prompt.
		/// </summary>
		int numSellableCardsToTriggerTutorial = 10;

		protected override void start() {
			solnerex.core.Finder.FindOrThrow(out tutorialControl);
		}

		protected override void dirtyUpdate() {
			if(model.IsOn) {
				checkForTutorial();
			}
		}

		void checkForTutorial() {
			var goal = new cardinal.src.dailyGoals.models.BreadcrumbModel("SoulSummon", solnerex.core.Finder.FindOrThrow<solnerex.core.achievements.Achievements>(), solnerex.core.Finder.FindOrThrow<cardinal.src.dailyGoals.QuestProvider>(), null);
			if(cardinal.preferences.Prefs.ShowSoulTrapGuide.Get().Get() &&
				goal.Quest == null) {
				var commProvider = solnerex.core.Finder.FindOrThrow<hydra.commerce.SinglesCommerceProvider>();
				if(commProvider.TotalExtras >= numSellableCardsToTriggerTutorial) {
					showOnboarding();
				}
			}
		}

		public void showOnboarding() {
			if(soulModeDoinker != null) {
				soulModeDoinker.gameObject.SetActive(true);
			}
			// Cleared before showing, so turning soul mode on again does not repeat the prompt.
			cardinal.preferences.Prefs.ShowSoulTrapGuide.Set(false);
			tutorialControl.ShowMessage("tutorial.soulGems.VO4", true, true);
			StartCoroutine(waitForInput());
		}

		IEnumerator waitForInput() {
			solnerex.core.input.InputManager input = solnerex.core.input.InputManager.Find();
			while(!input.AnyPressStarted) {
				yield return null;
			}
			tutorialControl.Clear(true);
			GameObjectUtil.DestroyAllChildren(soulModeDoinker.transform, null);
			soulModeDoinker.gameObject.SetActive(false);
		}
	}
}
