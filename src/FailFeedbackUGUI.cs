/*
 * Shows a localized failure message through a CanvasGroup. Each showing plays a sound, holds the
 * text at full opacity for showDuration seconds, then fades it out linearly over fadeDuration. A
 * new Show call stops any running showing and starts again from the beginning.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.localization;

[RequireComponent(typeof(CanvasGroup))]
public class FailFeedbackUGUI : MonoBehaviour
{
	[SerializeField]
	Text label = null;

	[SerializeField]
	float showDuration = 1.5f;
	
	[SerializeField]
	float fadeDuration = 0.75f;
	
	[SerializeField]
	string sound = "ui_failfeedback";
	
	CanvasGroup group;
	
	void Awake() {
		group = GetComponent<CanvasGroup>();
		group.alpha = 0f;
	}
	
	Coroutine showing;
	
	public void Show(LocalizedString text) {
		
		if (showing != null) {
			StopCoroutine(showing);
			showing = null;
		}
		
		showing = StartCoroutine(runShow(text));
	}
	
	System.Collections.IEnumerator runShow(LocalizedString text) {
		AudioController.Play(sound);
		
		label.text = text.DisplayText;
		group.alpha = 1f;
		yield return new WaitForSeconds(showDuration);
		
		float start = Time.time;
		
		while(Time.time < start + fadeDuration) {
			float value = (Time.time - start) / fadeDuration;
			group.alpha = 1.0f - value;
			yield return null;
		}
		
		// The loop ends while alpha is still slightly above zero, so it is set to exactly zero
		// here.
		group.alpha = 0f;
	}
}
