/*
 * Shows a first-time practice or versus tutorial message when the deck selection model updates in
 * play mode, but only after Event_UserActionTriggered has been called and while the deck-mod
 * tutorial is not showing. The play coroutine fades the message in, makes it take input, and waits
 * until Event_AcknowledgeMessage sets the shared flag. It then sets the matching preference to
 * false so the message is skipped next time, stops the message taking input and fades it out.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.preferences;
using cardinal.src.deck.selection;
using cardinal.src.rewards.rendering.stingers;
using solnerex.core.data.composition;
using solnerex.core.settings;
using UnityEngine;

namespace cardinal.deck.selection {
	public class FirstTimeTutorialMessages : VersionedSubscriber<SelectedVersusMode> {
		[SerializeField] CanvasGroupFader firstPractice;
		[SerializeField] CanvasGroupFader firstVersus;

		bool userActionTriggeredMode;
		bool messageAcknowledged = true;
		/// <summary>
		/// Faders are added here and never removed, so each message plays at most once while this
		/// component exists, even if its preference is still true.
		/// </summary>
		HashSet<CanvasGroupFader> busy = new HashSet<CanvasGroupFader>();

		protected override void dirtyUpdate() {
			// While the deck-mod tutorial is showing, neither message starts.
			var showingDifferent = model.Composition.GetOne<DeckSelectTutorialData>().ShowDeckModTutorial;
			if (showingDifferent) {
				return;
			}
			if (model.Composition.GetOne<ModeData>().Mode == DeckSelectMode.Play) {
				if ((this.model.Mode == DeckSelectModel.Modes.Practice) && (bool)Prefs.ShowFirstPracticeMessage && userActionTriggeredMode) {
					StartCoroutine(play(firstPractice, Prefs.ShowFirstPracticeMessage.Get()));
				} else if ((this.model.Mode != DeckSelectModel.Modes.Practice) && (bool)Prefs.ShowFirstVersusMessage && userActionTriggeredMode) {
					StartCoroutine(play(firstVersus, Prefs.ShowFirstVersusMessage.Get()));
				}
			}
		}

		IEnumerator play(CanvasGroupFader tutorial, IWritableSetting<bool> setting) {
			if (busy.Add(tutorial)) {
				CanvasGroup disableWhileMessage = tutorial.GetComponent<CanvasGroup>();
				disableWhileMessage.interactable = true;
				disableWhileMessage.blocksRaycasts = true;
				// Cleared before the fade so an acknowledgement from an earlier message does not
				// end this one at once.
				messageAcknowledged = false;
				yield return tutorial.FadeTo(1);
				// Polls once per frame until the acknowledgement event fires.
				while (!messageAcknowledged) {
					yield return null;
				}
				setting.Set(false);
				disableWhileMessage.interactable = false;
				disableWhileMessage.blocksRaycasts = false;
				// The fade-out is started but not awaited, so the coroutine ends at once.
				tutorial.FadeTo(0);
			}
		}

		public void Event_AcknowledgeMessage() {
			messageAcknowledged = true;
		}

		public void Event_UserActionTriggered() {
			userActionTriggeredMode = true;
		}

	}
}
