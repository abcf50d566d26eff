/*
 * Polls the adventure provider's chaos arena availability model each frame and fires one
 * inspector-wired event when the state changes, with one event for each of the four states. The
 * model is fetched in Start, which Unity runs before the first Update, and nothing fires until the
 * model reports Initialized.
 */
using cardinal.src.adventure;
using UnityEngine;
using solnerex.core;

namespace cardinal.src.adventure {
public class ChaosArenaAvailabilityEvents : MonoBehaviour {

	private ChaosArenaAvailablility model;

	/// <summary>
	/// Null until the first initialized frame, so the starting state fires its event once even if
	/// it never changes afterwards.
	/// </summary>
	private ChaosArenaAvailablility.States? previousState;

	[SerializeField]
	private UnityEngine.Events.UnityEvent onInvisibleStarted = new UnityEngine.Events.UnityEvent();
	[SerializeField]
	private UnityEngine.Events.UnityEvent onOpenStarted = new UnityEngine.Events.UnityEvent();
	[SerializeField]
	private UnityEngine.Events.UnityEvent onEntryCountdownStarted = new UnityEngine.Events.UnityEvent();
	[SerializeField]
	private UnityEngine.Events.UnityEvent onPlayCountdownStarted = new UnityEngine.Events.UnityEvent();

	private void Start () {
		model = Finder.FindOrThrow<AdventureProvider>().ChaosAvailability;
	}

	void Update () {
		if (model.Initialized) {
			if (previousState == null || previousState.Value != model.State) {
				previousState = model.State;

				switch (model.State) {
				case ChaosArenaAvailablility.States.Invisible:
					onInvisibleStarted.Invoke();
					break;
				case ChaosArenaAvailablility.States.Open:
					onOpenStarted.Invoke();
					break;
				case ChaosArenaAvailablility.States.EntryCountdown:
					onEntryCountdownStarted.Invoke();
					break;
				case ChaosArenaAvailablility.States.PlayCountdown:
					onPlayCountdownStarted.Invoke();
					break;
				}
			}
		}
	}
}
}
