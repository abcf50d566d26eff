/*
 * Runs the card upgrade animation from a CardProgressionSelectData model whose first Offer entry
 * maps an unleveled card to one or two choice cards. Animator events (AnimStep1Began,
 * AnimStep2Began, AnimProgressionFinished) set progress flags, and clicks, hovers and presses turn
 * those flags into animator bools and triggers. The needed order is: a model is assigned, step 1
 * begins and then allows the first card click, the first click sets up step 2, step 2 begins, a
 * choice click or any press completes it, and Dismiss sets ClickAnywhere once step2 reports
 * Completed. The finish event then closes the parent Dialog.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using cardinal.src.dialogs;
using cardinal.src.rewards.rendering;
using cardinal.src.ui;

namespace cardinal.src.cardProgression {
	[RequireComponent(typeof(Animator))]
	class CardProgressionAnimationController : Subscriber<CardProgressionSelectData> {

		[SerializeField]
		CardProgressionStep1 step1;

		bool step1Began;
		public bool step2Began { get; private set; }

		[SerializeField]
		CardProgressionStep2 step2;

		[SerializeField]
		ProgressionCountLabel countLabelB;

		[SerializeField]
		CollectionCountLabelHider labelHiderB;

		[SerializeField]
		ProgressionCountLabel countLabelC;

		[SerializeField]
		CollectionCountLabelHider labelHiderC;

		[SerializeField]
		float firstCardClickDelayTime = 0.3f;

		/// <summary>
		/// Overwritten in Awake, from RewardTester when it is configured for testing and from
		/// preferences otherwise.
		/// </summary>
		bool onboarding = true;

		bool firstCardSelectAllowed = false;
		bool singleCardUpgrade = false;

		[SerializeField]
		string initialInstructionOnboardingVOKey = "upgradePerk.General.VO2";

		PlayVoiceover initialInstructionOnboardingVO;

		[SerializeField]
		string cardSelectionOnboardingVOKey = "upgradePerk.General.VO1";

		PlayVoiceover cardSelectionOnboardingVO;

		int numChoices;
		public bool step2Complete { get; private set; }

		solnerex.core.archetypes.ArchetypeComponent unleveledCard;
		solnerex.core.archetypes.ArchetypeComponent choice1;
		solnerex.core.archetypes.ArchetypeComponent choice2;
		Animator animator;
		solnerex.core.input.InputManager input;

		void Awake() {
			input = solnerex.core.input.InputManager.Find();
			animator = gameObject.GetComponent<Animator>();
			RewardTester tester;
			if(solnerex.core.Finder.TryFind<RewardTester>(out tester) &&
				tester.IsConfiguredForTesting) {
				onboarding = tester.ShowLevelUpOnboarding;
			}
			else {
				onboarding = cardinal.preferences.Prefs.ShowCardProgressionTutorial;
			}
			// Runs before the animator is enabled, so the animator starts with the Onboarding and
			// SingleCardUpgrade bools already set.
			updateAnimator();
			animator.enabled = true;
		}

		protected override void onEnable() {
			updateAnimator();
		}

		protected override void modelChanged() {
			// Only the first Offer entry is read. choice2 is assigned only when there are at least
			// two choices, so for a single choice it keeps its earlier value, which is null on
			// first use.
			var choices = model.Offer.Values.ElementAt(0).ToArray();
			numChoices = choices.Count();
			unleveledCard = model.Offer.Keys.ToArray().ElementAt(0);
			choice1 = model.Offer.Values.ToArray().ElementAt(0).ToArray().ElementAt(0);
			if(numChoices > 1) {
				choice2 = model.Offer.Values.ToArray().ElementAt(0).ToArray().ElementAt(1);
			}

			singleCardUpgrade = numChoices == 1;

			// Both voiceovers are rebuilt for each model and must exist before AnimStep1Began or
			// PlayCardSelectionOnboardingVO runs.
			initialInstructionOnboardingVO = new PlayVoiceover(initialInstructionOnboardingVOKey, transform);
			cardSelectionOnboardingVO = new PlayVoiceover(cardSelectionOnboardingVOKey, transform);

			updateAnimator();
		}

		public void PlayCardSelectionOnboardingVO() {
			solnerex.core.commands.CommandUtil.Execute(cardSelectionOnboardingVO);
		}

		/// <summary>
		/// Onboarding is only ever set to true here and never cleared, while SingleCardUpgrade
		/// always follows the current model.
		/// </summary>
		void updateAnimator() {
			if(onboarding) {
				animator.SetBool("Onboarding", true);
			}

			animator.SetBool("SingleCardUpgrade", singleCardUpgrade);
		}

		public void AnimationEventOnboardingFinished() {

		}

		public void AnimStep1Began() {
			step1Began = true;
			solnerex.core.commands.CommandUtil.Execute(waitForDelayThenAllowFirstCardClick());
		}

		/// <summary>
		/// With onboarding off, the first click is allowed at once. With onboarding on, the
		/// voiceover starts and the click waits firstCardClickDelayTime (0.3 by default).
		/// </summary>
		IEnumerator waitForDelayThenAllowFirstCardClick() {
			if(onboarding) {
				solnerex.core.commands.CommandUtil.Execute(initialInstructionOnboardingVO);
				yield return new WaitForSeconds(firstCardClickDelayTime);
			}
			firstCardSelectAllowed = true;

		}

		public void FirstCardSelected() {
			// Clicks are ignored before the delay ends, before step 1 has begun, and after step 2
			// has begun.
			bool shouldProceed = firstCardSelectAllowed && step1Began && !step2Began;
			Debug.Log($"FirstCardSelectAllowed: {firstCardSelectAllowed.ToString()}");
			Debug.Log($"Step1 Began: {step1Began.ToString()}");
			Debug.Log(!step2Began);
			if(shouldProceed) {

				animator.SetBool("SingleCardUpgrade", singleCardUpgrade);
				Debug.Log($"Simple Card Upgrade: {singleCardUpgrade.ToString()}");
				Debug.Log($"Onbarding: {onboarding.ToString()}");
				animator.SetTrigger("ClickCardA");
				Debug.Log($"Started ClickCardA");

				step1.SelectCard(unleveledCard);
				step2.MakeChoiceCards();
				countLabelB.SetArchetype(choice1);
				countLabelC.SetArchetype(choice2);
				labelHiderB.SetArchetype(choice1);
				labelHiderC.SetArchetype(choice2);
				// With one choice, the upgrade is applied as soon as the first card is clicked,
				// and step 2 later has nothing left to pick.
				if(numChoices == 1) {
					step2.HandleUpgrade(choice1);
				}
			}
		}

		public void AnimStep2Began() {
			Debug.Log("Step 2 began");
			step2Began = true;
		}

		public void Step2Clicked(solnerex.core.archetypes.ArchetypeComponent component) {
			/*
			 * we should skip the first part of this if this is the first thing clicked
			 */
			if(component != unleveledCard && step2Began) {
				if(step2Complete) {
					Dismiss();
				}
				else if(step2Began) {
					step2Complete = true;
					if(numChoices > 1) {
						step2.HandleUpgrade(component);
						if(component == choice1) {
							animator.SetBool("ClickCardB", true);
						}
						else {
							animator.SetBool("ClickCardC", true);
						}
					}
					else {
						Dismiss();
					}
				}
			}
		}

		protected override void update() {
			// Any press dismisses once step 2 is complete, or, for a single-choice upgrade, as
			// soon as step 2 has begun.
			if(step2Complete ||
				(step2Began && numChoices <= 1)) {
				if(input.AnyPressStarted) {
					Dismiss();
				}
			}
		}

		public void Dismiss() {
			// Has no effect until step2 reports Completed, so early presses are dropped rather
			// than queued.
			if(step2.Completed) {
				Debug.Log("Dismiss");
				animator.SetBool("ClickAnywhere", true);
			}
		}

		#region animation events

		public void AnimProgressionFinished() {
			gameObject.GetComponentInParent<Dialog>().Close();
		}

		public void ChoiceHighlighted(string cardName) {
			// Only the names CardB and CardC drive hover bools; any other name is ignored.
			if(cardName == "CardB") {
				animator.SetBool("HoverCardB", true);
			}
			else if(cardName == "CardC") {
				animator.SetBool("HoverCardC", true);
			}
		}

		public void ChoiceUnhighlighted(string cardName) {
			if(cardName == "CardB") {
				animator.SetBool("HoverCardB", false);
			}
			else if(cardName == "CardC") {
				animator.SetBool("HoverCardC", false);
			}
		}

		#endregion
	}
}
