/*
 * Shows queued player emotes one at a time as a localized text label with a matching sound. Dirty
 * updates start a coroutine only when none is running; it sets the text, preloads and plays the
 * sound, fades the group in, waits, fades out, then takes the next queued emote.
 */
using cardinal.src.audio.commands;
using System.Collections;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.audio;
using solnerex.core.commands;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class EmoteRenderer : VersionedSubscriber<PlayerEmoteData> {
	CommandExecutor executor;
	CanvasGroup group;
	[SerializeField]
	private float fadeDuration = .25f;
	[SerializeField]
	private float displayDuration = 2f;
	[SerializeField]
	Text label = null;
	/// <summary>
	/// Stays true for the whole coroutine, so dirty updates never start overlapping displays.
	/// </summary>
	private bool busy = false;

	private void Awake() {
		executor = Finder.FindOrThrow<CommandExecutor>();
		label.text = null;
		group = GetComponent<CanvasGroup>();
		// Starts hidden so the first fade-in runs from zero.
		group.alpha = 0;
	}

	protected override void dirtyUpdate() {
		if (!busy) {
			displayIfAvailable();
		}
	}

	private void displayIfAvailable() {
		if (model.Count > 0) {
			StartCoroutine(display(model.Dequeue()));
		}
	}

	private IEnumerator display(Emotes emote) {
		busy = true;
		string localKey = EnumUtil.GetLocalizationKey(emote);
		string assignKey = localKey + ".display";
		label.text = L.LT(assignKey);
		string EmoteSound = GetEmoteSound(emote);
		cardinal.src.audio.commands.PreloadAudio preload = new PreloadAudio(EmoteSound);
		yield return preload.Execute();
		AudioUtil.Play(EmoteSound);
		yield return executor.Execute(new AnimateCanvasGroupAlpha(group, fadeDuration, 0, 0, 1));
		yield return new WaitForSeconds(displayDuration);
		yield return executor.Execute(new AnimateCanvasGroupAlpha(group, fadeDuration, 0, 1, 0));
		busy = false;
		// Handles emotes queued while busy, which dirtyUpdate skipped.
		displayIfAvailable();
		preload.Release();
	}

	public static string GetEmoteSound(Emotes emote) {
		// An emote member named Wave would map to "wave".
		return emote.ToString().ToLower();
	}
}
