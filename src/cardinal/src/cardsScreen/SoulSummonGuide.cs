/*
 * Runs a nested soul summon tutorial in the deck editor, but only when the SoulSummon breadcrumb
 * has a quest. start launches a coroutine that waits for Data, then runs step1, which calls step2,
 * which calls step3; an inner step returning without done sends control back to the outer loop.
 * Each step swaps the endorser delegate to limit which deck editor requests are allowed.
 * EndorseRequest applies the exit check first and then the current endorser. The tutorial ends
 * only when step3 sees the collection's card count grow.
 */
using System.Collections;
using hydra.deckeditor;
using hydra.deckeditor.tutorials;
using UnityEngine;
using cardinal.src.cardsScreen.data;
using cardinal.src.commerce.permits;
using cardinal.src.dailyGoals.models;
using cardinal.preferences;
using cardinal.src.tutorials;

namespace cardinal.src.cardsScreen {
	//used to guide users into adding cards to their soul collection
	[RequireComponent(typeof(CardInfoDisplay))]
	class SoulSummonGuide : Subscriber, IDeckEditorTutorial {

		/// <summary>
		/// done starts true, so TutorialInProgress stays false unless the tutorial coroutine
		/// starts.
		/// </summary>
		bool done = true;
		bool allowExit = true;

		[SerializeField]
		GameObject[] soulSightDoinkers;

		CardInfoDisplay infoDisplay;
		TutorialMessageControl tutorialControl;
		Endorser endorser;

		SoulMode soulMode;
		TotalCollectionData collection;

		public bool TutorialInProgress {
			get { return !done; }
		}

		protected override void start() {
			// Allows every request until the tutorial narrows it.
			endorser = allowAll;

			var goal = new BreadcrumbModel("SoulSummon", solnerex.core.Finder.FindOrThrow<solnerex.core.achievements.Achievements>(), solnerex.core.Finder.FindOrThrow<cardinal.src.dailyGoals.QuestProvider>(), null);
			if(goal.Quest != null) {
				StartCoroutine(tutorial());
			}
		}

		IEnumerator tutorial() {
			done = false;
			solnerex.core.Finder.FindOrThrow(out tutorialControl);
			infoDisplay = GetComponent<CardInfoDisplay>();
			// Data can still be null at start, so this polls once per frame.
			while(Data == null) {
				yield return null;
			}
			soulMode = Data.GetOne<SoulMode>();
			Data.GetOne(out collection);
			yield return step1();
		}

		IEnumerator step1() {
			string msg = "tutorial.soulGems.VOStep1";
			// Repeats whenever step2 returns with done still false, for example after soul mode is
			// turned off, which shows the step 1 prompt again.
			while(!done) {
				foreach(var doinker in soulSightDoinkers) {
					doinker.SetActive(true);
				}
				tutorialControl.ShowMessage(msg, true, false);
				// Only MoveToDeckRequest passes during this step; every other request is denied.
				endorser = onlyAllowSoulSight;
				while(!soulMode.IsOn) {
					yield return null;
				}
				foreach(var doinker in soulSightDoinkers) {
					doinker.SetActive(false);
				}
				tutorialControl.Clear(true);
				yield return step2();
			}
			// Reached only after step3 sets done, which lifts every restriction.
			endorser = allowAll;
			allowExit = true;
		}

		IEnumerator step2() {
			string msg = "tutorial.soulGems.VOStep2";
			// Exiting the editor is denied from here until step1's loop ends.
			allowExit = false;
			while(!done) {
				tutorialControl.ShowMessage(msg, true, false);
				endorser = allowBrowse;
				// Waits until the info display becomes busy or soul mode turns off.
				while(!infoDisplay.Busy && soulMode.IsOn) {
					yield return null;
				}
				tutorialControl.Clear(true);
				// Returns to step1, which restarts from the soul mode prompt.
				if(!soulMode.IsOn) {
					yield break;
				}
				// Only a basic dialog moves on to step 3; any other display is waited out, and
				// then step 2 repeats.
				if(infoDisplay.ShowingBasicDialog) {
					yield return step3();
				}
				else {
					while(infoDisplay.Busy) {
						yield return null;
					}
				}
			}
		}

		IEnumerator step3() {
			string msg = "tutorial.soulGems.VOStep3";
			SoulGemTutorialLinker linker = null;
			// Polls each frame for the linker, then for its root being active. The do-while always
			// waits at least one frame.
			while(!solnerex.core.Finder.TryFind(out linker)) {
				yield return null;
			}
			do {
				yield return null;
			}
			while(!linker.TutorialRoot.gameObject.activeInHierarchy);

			// Snapshots the count and version. The wait below ends when the display closes or the
			// collection changes. For example, 40 cards before and 41 after marks the tutorial
			// done; an unchanged count returns to the step 2 loop.
			int cardCount = collection.Stacks.TotalCardCount;
			var version = collection.Version;


			CraftingPermits permits =
				(linker.Model == null) ? null :
				linker.Model.GetOne<CraftingPermits>();

			// The summon prompt appears only when the model allows summoning and the permits grant
			// permission; otherwise the step still waits without a message.
			if(linker.Model != null &&
				linker.Model.AllowSummon &&
				permits != null &&
				permits.HasPermission) {
				tutorialControl.ShowMessage(msg, true, false, null, linker.TutorialRoot);
				linker.SoulSummonDoinker.SetActive(true);
			}

			while(infoDisplay.Busy &&
				version == collection.Version) {
				yield return null;
			}

			if(collection.Stacks.TotalCardCount > cardCount) {
				done = true;
				Prefs.ShowSoulGemTutorial.Set(false);
				tutorialControl.Clear(true);
				if(linker != null &&
					linker.SoulSummonDoinker != null) {
					linker.SoulSummonDoinker.SetActive(false);
				}
			}

			// Waits for the display to close, so step2 does not see Busy straight away and skip
			// its prompt.
			while(infoDisplay.Busy) {
				yield return null;
			}

		}

		delegate void Endorser(DeckEditorRequest request, out Coroutine coroutine);

		void denyExitIfIncomplete(DeckEditorRequest request, out Coroutine coroutine) {
			coroutine = null;
			if(request is ExitEditorRequest && !allowExit) {
				request.Deny();
			}
		}

		/// <summary>
		/// Both delegates run on every request, so either one can deny it, and the endorser's
		/// coroutine value is the one that stays.
		/// </summary>
		public void EndorseRequest(DeckEditorRequest request, out Coroutine coroutine) {
			denyExitIfIncomplete(request, out coroutine);
			endorser(request, out coroutine);
		}

		void onlyAllowSoulSight(DeckEditorRequest request, out Coroutine coroutine) {
			bool allowed = false;
			if(request is MoveToDeckRequest) {
				allowed = true;
			}
			if(!allowed) {
				request.Deny();
			}
			coroutine = null;
		}

		void allowBrowse(DeckEditorRequest request, out Coroutine coroutine) {
			bool allowed = false;
			if(request is FilterChangeRequest) {
				// Only a BoolFilterChangeRequest whose filter does not involve SoulMode is
				// allowed; other filter changes are denied.
				var changeRequest = request as BoolFilterChangeRequest;
				if(changeRequest != null &&
					!changeRequest.Filter.Composition.Has<SoulMode>()) {
					allowed = true;
				}
			}
			else if(request is ScrollDeckAreaRequest) {
				allowed = true;
			}
			else if(request is ScrollRequest) {
				allowed = true;
			}
			if(!allowed) {
				request.Deny();
			}
			coroutine = null;
		}

		/// <summary>
		/// Denies nothing; exits are still checked separately by denyExitIfIncomplete.
		/// </summary>
		void allowAll(DeckEditorRequest request, out Coroutine coroutine) {
			coroutine = null;
		}
	}
}
