/*
 * Animates a dialog countdown: each model change starts a coroutine that drives the Animator's
 * Blend parameter from 1 toward 0 over countdownTime seconds, then closes the found Dialog.
 */
using UnityEngine;
using System.Collections;
using solnerex.core;
using cardinal.src.dialogs;

[RequireComponent(typeof(Animator))]
public class DialogTimerRenderer : Subscriber<DialogTimerData> {
	[SerializeField]
	private Animator animator;

	void Awake() {
		animator = GetComponent<Animator>();
	}

	protected override void modelChanged() {
		StartCoroutine(CR_RevertVideoSettings());
	}

	private IEnumerator CR_RevertVideoSettings() {
		var elapsedTime = 0f;
		// A zero or negative countdownTime skips the loop and closes the dialog at once.
		while (elapsedTime < model.countdownTime) {
			elapsedTime += Time.deltaTime;
			// Blend falls linearly as time passes; with countdownTime 4, Blend is 0.5 after 2
			// seconds.
			animator.SetFloat("Blend", 1 - elapsedTime / model.countdownTime);
			yield return null;
		}
		Finder.FindOrThrow<Dialog>().Close();
	}
}
