/*
 * Shows a localized character line with its voiceover and runs it through open, speak and close
 * animations. Show is a coroutine the caller waits on. It polls flags that Animator events set:
 * open complete, close complete, and an optional request to start the voiceover before the open
 * finishes. Any press skips the voiceover, but only after a half-second delay from the start of
 * Show. When no voiceover exists for the tag, Show waits missingVODelay seconds instead. Show
 * cannot finish unless the animations fire both completion events.
 */
using System.Collections;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.input;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs {
	[RequireComponent(typeof(Animator))]
	public class PlaymatCharacterDialog : MonoBehaviour {
		[SerializeField]
		private Text bodyLabel;

		[SerializeField]
		private string openTriggerName = "Open";
		[SerializeField]
		private string closeTriggerName = "Close";

		[SerializeField] // this will be used if there is no VO found for the ID
		private float missingVODelay = 2f;

		private bool earlyPlayVORequested = false;
		private bool voStarted = false;
		private bool dialogOpened = false;
		private Animator animator;

		private string keyForDialogToDisplay = string.Empty;

		private bool skipDelayFinished = false;
		private bool skipRequested = false;

		private PlayVoiceover vo;

		private InputManager input;

		private void Awake() {
			GameObjectUtil.GetComponentOrThrow(this, out animator);
		}

		/// <summary>
		/// The dialogTag is both the localization key for the text and the audio ID for the
		/// voiceover.
		/// </summary>
		public IEnumerator Show(string dialogTag) {
			keyForDialogToDisplay = dialogTag;
			bodyLabel.text = L.LT(dialogTag);

			skipRequested = false;
			skipDelayFinished = false;
			earlyPlayVORequested = false;
			voStarted = false;
			// Skips are ignored until this timer sets skipDelayFinished, 0.5 seconds later.
			StartCoroutine(skipDelayTimer());

			animator.SetBool(openTriggerName, true);

			// Waits for Event_SignalOpenComplete; the voiceover may start and even finish during
			// this wait if the open animation requests it.
			while (!dialogOpened) {
				if (earlyPlayVORequested) {
					earlyPlayVORequested = false;
					// An early voiceover is waited on inside the open loop, so the open loop does
					// not end until that voiceover completes or is skipped.
					vo = startVO();

					yield return null;

					if (vo != null) {
						while (!vo.Completed) {
							yield return null;
							// skipRequested is recomputed every frame from AnyPressStarted, so
							// Skip is called on the frame of a press rather than staying latched.
							checkInput();
							if (skipRequested) {
								vo.Skip();
							}
						}
					}
				}

				yield return null;
			}

			// voStarted is already true when the open animation requested the voiceover early, so
			// it is not played a second time here.
			if (!voStarted) {
				vo = startVO();

				yield return null;

				if (vo != null) {
					while (!vo.Completed) {
						yield return null;
						checkInput();
						if (skipRequested) {
							vo.Skip();
						}
					}
				} else {
					// An invalid audio ID makes startVO return null, which leads to this fixed
					// wait.
					Debug.LogError(string.Format("No voiceover found for character dialog with the ID {0}. We are waiting an arbitrary delay of {1}", keyForDialogToDisplay, missingVODelay));
					yield return new WaitForSeconds(missingVODelay);
				}
			}

			animator.SetBool(closeTriggerName, true);

			// Waits for Event_SignalCloseComplete, so Show ends only after the close animation
			// finishes.
			while (dialogOpened) {
				yield return null;
			}
		}

		private IEnumerator skipDelayTimer() {
			yield return CommandUtil.Execute(new DelayCommand(0.5f));
			skipDelayFinished = true;
		}

		/// <summary>
		/// The InputManager is found on first use, and presses before the skip delay ends never set
		/// skipRequested.
		/// </summary>
		private void checkInput() {
			if (input == null) input = InputManager.Find();
			if (skipDelayFinished) {
				skipRequested = input.AnyPressStarted;
			}
		}

		private PlayVoiceover startVO() {
			PlayVoiceover vo = null;
			// Marked as started even when no valid audio exists, so Show never tries to start the
			// voiceover again.
			voStarted = true;

			var voIsValid = AudioController.IsValidAudioID(keyForDialogToDisplay);

			if (voIsValid) {
				vo = new PlayVoiceover(keyForDialogToDisplay, transform);
				CommandUtil.Execute(vo);
			}
			return vo;
		}

		// *****************
		// Animation Events
		// *****************

		public void Event_PlayVOBeforeOpen() {
			// Also sets voStarted, so the voiceover is not replayed after the open finishes.
			earlyPlayVORequested = true;
			voStarted = true;
		}

		public void Event_SignalOpenComplete() {
			animator.SetBool(openTriggerName, false);
			// Clearing the open bool here keeps the Animator from re-entering the open state
			// before Show sets the close bool.
			dialogOpened = true;
		}

		public void Event_SignalCloseComplete() {
			animator.SetBool(closeTriggerName, false);
			dialogOpened = false;
		}

	}
}
