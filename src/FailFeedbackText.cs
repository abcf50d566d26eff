/*
 * Shows a localized failure message. The panel starts hidden, and each Show plays a sound and sets
 * the text. It then holds the panel fully visible for showDuration and fades it linearly out over
 * fadeDuration.
 */
using solnerex.core.coroutine;
using solnerex.core.localization;

using System.Collections;

using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class FailFeedbackText : MonoBehaviour {

	[SerializeField]
	private Text label = null;
	[SerializeField]
	private float showDuration = 1.5f;
	[SerializeField]
	private float fadeDuration = .75f;[SerializeField]
	private string sound = "ui_failfeedback";

	CanvasGroup panel;
	SOLNEREXCoroutine showing;

	void Awake() {
		panel = GetComponent<CanvasGroup>();
		panel.alpha = 0;
	}

	public void Show(LocalizedString text) {
		// Stopping a running show first keeps two fades from fighting over the alpha, and the new
		// message restarts the full timing.
		if(showing != null)
			showing.Stop();

		showing = new SOLNEREXCoroutine(this, runShow(text));
	}

	IEnumerator runShow(LocalizedString text) {
		AudioController.Play(sound);
		label.text = text.DisplayText;
		panel.alpha = 1;
		yield return new WaitForSeconds(showDuration);
		float start = Time.time;
		float t;
		while(Time.time < start + fadeDuration) {
			t = (Time.time - start) / fadeDuration;
			panel.alpha = 1-t;
			yield return null;
		}
		panel.alpha = 0;
	}
}
