/*
 * Runs a guided deck-editing tutorial as a chain of coroutine steps. Every editor request goes
 * through EndorseRequest to the current endorser delegate. Each step swaps that delegate to deny
 * or allow particular request types, so the user can only do what the step asks. Steps advance on
 * polled conditions: a message closing, the deck count changing, or an endorser clearing waiting.
 */
using System;
using System.Collections;


using cardinal.preferences;
using cardinal.src.cardsScreen.data;
using cardinal.src.tutorials;
using cardinal.src.cardsScreen.paging;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.settings.serverSettings.definitions;
using hydra.deckeditor.data;
using UnityEngine;
using Math=System.Math;

namespace hydra.deckeditor.tutorials {
	public class ModifyDeckTutorial : MonoBehaviour, IDeckEditorTutorial {

		/// <summary>
		/// An endorser rejects a request by calling Deny on it, or passes it by leaving it alone.
		/// It may return a coroutine for the caller to wait on, but every endorser here returns
		/// null.
		/// </summary>
		private delegate void Endorser(DeckEditorRequest request, out Coroutine coroutine);

		static readonly ArchetypeID CARD_TO_REMOVE = new ArchetypeID("beadd0cf-4596-11e3-8f96-0800200c9a66");
		/// <summary>
		/// Preferred card for the add step. If it has no addable copies, the first other addable
		/// card is used.
		/// </summary>
		static readonly ArchetypeID CARD_TO_ADD = new ArchetypeID("0cd25652-e227-11e3-8b68-0800200c9a66");

		[SerializeField] private RectTransform promptRoot;
		[SerializeField] private AnimatedPrompt arrivalPromptPrefab;
		[SerializeField] private AnimatedPrompt addACardPromptPrefab;
		[SerializeField] private AnimatedPrompt removeACardPromptPrefab;
		[SerializeField] private AnimatedPrompt addMoreCardsPromptPrefab;
		[SerializeField] private AnimatedPrompt notEnoughCardsPromptPrefab;
		[SerializeField] private PageableCardArea collectionCardArea;

		private const float disableDoneDoinkerDelayTime = 5f;
		private DeckEditScene scene;
		private EditDeckFromCollection model;
		private DeckEditorDoinkers doinkers;
		private TutorialMessageControl tutorialControl;
		/// <summary>
		/// Deck size captured at the start; addACard waits until the total moves away from it.
		/// </summary>
		private int originalCardCount;
		private Endorser endorser;
		private ArchetypeID suggestedRemoval;
		/// <summary>
		/// Cleared by an endorser when a qualifying request arrives; removeACard and addMoreCards
		/// poll it to advance.
		/// </summary>
		private bool waiting;

		public void StartTutorial() {
			// Requests are denied until tutorial() has validated the scene and a step installs its
			// own endorser.
			endorser = ALWAYS_DENY;
			Func<IEnumerator>[] steps = new Func<IEnumerator>[] {
				this.arrival, this.addACard, this.removeACard, this.addMoreCards, this.freeEdit
			};

			StartCoroutine(tutorial(steps));
		}

		public bool Running {get;private set;}
		
		private IEnumerator tutorial(Func<IEnumerator>[] steps) {
			Finder.FindOrThrow(out tutorialControl);
			// If a check fails, no step runs, Running stays false and every request is approved
			// from then on.
			if(!assertState()) {
				Debug.LogError("Tutorial aborted!");
				endorser = ALWAYS_APPROVE;
			} else {
				originalCardCount = model.TotalDeckCount;
				Running = true;
				for(int i = 0; i < steps.Length; i++) {
					yield return StartCoroutine(steps[i]());
				}
				Running = false;
			}
	
		}
	
		private bool assertState() {
			scene = Finder.FindOrThrow<DeckEditScene>();
			model = scene.Model as EditDeckFromCollection;
			if(model == null) {
				Debug.LogError("Unexpected model: " + scene.Model);
				return false;
			}

			if(model.Composition.GetOne<DeckTotalCount>().TotalCardCount == 0) {
				Debug.LogError("Deck contains no cards!");
				return false;
			}

			if(model.Collection.TotalCardCount == 0) {
				Debug.LogError("Collection contains no cards!");
				return false;
			}

			int index = model.Deck.IndexOf(CARD_TO_REMOVE);
			if(index >= 0) {
				suggestedRemoval = CARD_TO_REMOVE;
			} else {
				Debug.LogError(string.Format("Card to remove {0} not found in deck!", CARD_TO_REMOVE));
			}

			

			doinkers = Finder.FindOrThrow<DeckEditorDoinkers>();
			return true;
		}

		public void SignalExitingDeckbuilder() {
			if(tutorialControl != null && tutorialControl.IsShowingMessage) {
				tutorialControl.Clear();
			}
		}

		public void EndorseRequest(DeckEditorRequest request, out Coroutine coroutine) {
			// A non-null endorser coroutine is replaced by one started on this component that
			// yields on it.
			endorser(request, out coroutine);
			if(coroutine != null) {
				coroutine = StartCoroutine(wrapEndorse(request, coroutine));
			}
		}

		private IEnumerator wrapEndorse(DeckEditorRequest request, Coroutine coroutine) {
			yield return coroutine;
		}

		private void ALWAYS_DENY(DeckEditorRequest request, out Coroutine coroutine) {
			request.Deny();
			coroutine = null;
		}
		
		private void ALWAYS_APPROVE(DeckEditorRequest request, out Coroutine coroutine) {
			coroutine = null;
		}

		private void onlyAllowRemovalOrTrivial(DeckEditorRequest request, out Coroutine coroutine) {

			bool allowed = false;
			// A removal is allowed and also releases removeACard. Filter changes are allowed
			// without advancing. Skips and all other requests are denied.
			if(request is MoveFromDeckRequest) {
				allowed = true;
				waiting = false;
				Debug.Log("Waiting = false (onlyAllowRemovalOrTrivial");
			} else if(request is SkipModDeckTutorialRequest) {
				allowed = false;
			} else if(request is FilterChangeRequest) {
				allowed = true;
			}

			if(!allowed) {
				request.Deny();
			}

			coroutine = null;
		}
		
		private void onlyAllowAddOrTrivial(DeckEditorRequest request, out Coroutine coroutine) {

			bool allowed = false;
			// Only moves into the deck and filter changes pass. The add step advances on the deck
			// count, not on this callback.
			if(request is MoveToDeckRequest) {
				allowed = true;
			} else if(request is SkipModDeckTutorialRequest) {
				allowed = false;
			} else if(request is FilterChangeRequest) {
				allowed = true;
			}

			if(!allowed) {
				request.Deny();
			}

			coroutine = null;
		}

		private void denyExitIfIncomplete(DeckEditorRequest request, out Coroutine coroutine) {
			coroutine = null;
			// Exit is denied with a prompt while the deck is under the minimum; a valid exit turns
			// off the ShowDeckModTutorial preference. Any non-exit request clears waiting, which
			// ends addMoreCards.
			if(request is ExitEditorRequest) {
				if(!model.Validator.DeckMeetsMinimumCount()) {
					StartCoroutine(showTempPrompt("tutorial.deckEditor.modDeck.invalidDeck.message", notEnoughCardsPromptPrefab, true));
					request.Deny();
				} else {
					Prefs.ShowDeckModTutorial.Set(false);
				}
			} else {
				waiting=false;
				Debug.Log("Waiting = false (denyExitIfIncomplete");
			}
		}

		private IEnumerator arrival() {
			endorser = ALWAYS_DENY;
			tutorialControl.ShowMessage(
				"tutorial.deckEditor.modDeck.VO1",
				true,
				false,
				arrivalPromptPrefab,
				promptRoot
			);
			while(tutorialControl.IsShowingMessage) {
				yield return null;
			}
			yield return waitForClose();
		}

		private IEnumerator addACard() {
			endorser = ALWAYS_DENY;
			tutorialControl.ShowMessage(
				"tutorial.deckEditor.modDeck.VO2",
				true,
				false,
				addACardPromptPrefab,
				promptRoot
			);

			int? intendedIndex=null;
			int? fallbackIndex=null;
			
			DeckEditorHint intendedHint=null;
			DeckEditorHint fallbackHint=null;
			// Finds a stack with copies left that isn't at its deck maximum, stopping at
			// CARD_TO_ADD and keeping the first other match as a fallback. Example: if items 2 and
			// 5 qualify and 5 is CARD_TO_ADD, index 5 is used; otherwise index 2 is.
			for(int i = 0; i < model.Collection.Items.Count; i++) {
				ArchetypeStack s = model.Collection.Items[i].GetOne<ArchetypeStack>();
				if(s.Count > 0 && !model.Validator.CardMaxInDeck(s.Archetype)) {
					if(s.Archetype.ArchetypeID == CARD_TO_ADD) {
						intendedIndex = i;
						intendedHint = s.GetOne<DeckEditorHint>();
						break;
					} else if(fallbackIndex == null) {
						fallbackIndex = i;
						fallbackHint = s.GetOne<DeckEditorHint>();
					}
				}
			}

			if(intendedIndex != null || fallbackIndex != null) {
				int index = (intendedIndex == null) ? fallbackIndex.Value : intendedIndex.Value;
				DeckEditorHint hint = intendedHint ?? fallbackHint;
				collectionCardArea.PageToItemIndex(index);
				
				hint.Hinted = true;
				endorser = onlyAllowAddOrTrivial;
				while(model.TotalDeckCount == originalCardCount) {
					yield return null;
				}
				hint.Hinted = false;
				
			} else {
				Debug.LogError("Could not find a valid card to move!");
			}
			yield return waitForClose();

		}
	
	
		private IEnumerator waitForClose() {
			tutorialControl.Clear();
			while(tutorialControl.IsShowingMessage) {
				yield return null;
			}
		}

		private IEnumerator removeACard() {
			endorser = ALWAYS_DENY;
			tutorialControl.ShowMessage(
				 "tutorial.deckEditor.modDeck.VO3",
				true,
				false,
				removeACardPromptPrefab,
				promptRoot
				);
			
			int index = model.Deck.IndexOf(suggestedRemoval);
			// When suggestedRemoval is not in the deck, a negative index is clamped to 0, so the
			// first deck entry is hinted instead.
			index = Math.Max(index, 0);
			DeckEditorHint hint = model.Deck.Items[index].GetOne<DeckEditorHint>();
			
			hint.Hinted = true;
			endorser = onlyAllowRemovalOrTrivial;
			waiting = true;
			while(waiting) {
				yield return null;
			}
			hint.Hinted = false;
			
			yield return waitForClose();
		}

		private IEnumerator showTempPrompt(string text, AnimatedPrompt prefab, bool hasVO=true) {

			tutorialControl.ShowMessage(
				text,
				hasVO,
				true,
				prefab,
				promptRoot
			);
			
			while(tutorialControl.IsShowingMessage) {
				yield return null;
			}
		}

		private IEnumerator addMoreCards() {
			endorser = denyExitIfIncomplete;
			// Not awaited, so the five-second done-doinker timer runs while the prompt is still
			// showing.
			StartCoroutine(showTempPrompt("tutorial.deckEditor.modDeck.VO4", addMoreCardsPromptPrefab));
			doinkers.ShowDoneDoinker();
			// Needs a SubscriptionProvider on this GameObject whose data holds DeckDoneData.
			GetComponent<SubscriptionProvider>().Data.GetOne<DeckDoneData>().HintEnabled=true;
			yield return new WaitForSeconds(disableDoneDoinkerDelayTime);
			doinkers.HideDoneDoinker();
			waiting = true;
			while(waiting) {
				yield return null;
			}
			doinkers.HideDoinkers();
		}

		private IEnumerator freeEdit() {
			endorser = denyExitIfIncomplete;
			yield break;
		}
	
		public IEnumerator TutorialClickShieldClicked() {
			SkipModDeckTutorialRequest request = new SkipModDeckTutorialRequest();
			Coroutine endorsement;
			// When the scene's tutorial is this one, the skip is denied by ALWAYS_DENY and by both
			// onlyAllow endorsers. It passes under ALWAYS_APPROVE and under denyExitIfIncomplete,
			// which also clears waiting.
			scene.Tutorial.EndorseRequest(request, out endorsement);
			if(endorsement != null) {
				yield return endorsement;
			}
			if(!request.Denied) {
				doinkers.HideDoinkers();
			}
		}

	}
}
