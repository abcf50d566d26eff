/*
 * Shows a one-time onboarding prompt on the first and second draft picks. On each dirty update
 * with a draft present, it picks a VO key and a preference flag by pick number. If the flag is
 * set, it places the provider's prefab under the provider's anchor, clears the flag, and shows a
 * prompt with VO that does not close on its own. While a prompt is showing, any press closes it in
 * update.
 */
using cardinal.adventure;
using cardinal.src.tutorials;
using solnerex.core;
using solnerex.core.input;
using UnityEngine;

namespace cardinal.src.cardsScreen {
	class DraftPicksOnboarding : VersionedSubscriber<DraftData> {
		bool showing;
		GameObject tutorial;
		InputManager input;

		protected override void update() {
			base.update();

			// input is looked up only when a prompt is created, and showing guards its use until
			// then.
			if(showing && input.AnyPressStarted) {
				tutorial.GetComponent<AnimatedPrompt>().Close();
			}

		}
		protected override void dirtyUpdate() {
			if(model.Draft == null) return;

			var tutorialProvider = Finder.FindOrThrow<DraftPicksOnboardingProvider>();
			var tutorialPrefab = tutorialProvider.TutorialPrefab;
			var tutorialAnchor = tutorialProvider.TutorialAnchor;
			string voString = string.Empty;
			solnerex.core.settings.serverSettings.definitions.BoolServerSettingDefinition showTutorial = null;
			if(model.Draft.PickNum == 1) {
				voString = "tutorial.adventure.firstPick";
				showTutorial = cardinal.preferences.Prefs.ShowArenaCardSelectionTutorial;
			}
			else if(model.Draft.PickNum == 2) {
				voString = "tutorial.adventure.secondPick";
				showTutorial = cardinal.preferences.Prefs.ShowArenaSecondCardSelectionTutorial;
			}
			// Picks after the second leave showTutorial null, so no prompt is created.
			if(showTutorial != null && showTutorial.Get().Get()) {
				input = InputManager.Find();
				showing = true;
				tutorial = Object.Instantiate(tutorialPrefab);
				GameObjectUtil.ParentToAndZero(
					tutorial.transform,
					tutorialAnchor.transform);
				// The flag is cleared before the prompt is shown, so another dirty update for the
				// same pick does not create a second prompt.
				showTutorial.Set(false);

				var promptModel = new AnimatedPrompt.Model();
				promptModel.Text = voString;
				promptModel.HasVO = true;
				promptModel.AutoClose = false;
				tutorial.GetComponent<AnimatedPrompt>().Show(promptModel);

			}
		}
	}
}
