using solnerex.core;
using UnityEngine;

namespace cardinal.src.adventure {
	/// <summary>
	/// Shows the time left in the chaos arena's current countdown; empty when none runs.
	/// </summary>
	public abstract class ChaosArenaTimerLabel : MonoBehaviour {

		[SerializeField]
		private string format = "{0:d\\:hh\\:mm\\:ss}";

		private ChaosArenaAvailablility model;

		private void Start () {
			model = Finder.FindOrThrow<AdventureProvider>().ChaosAvailability;
		}

		private void Update () {
			var remaining = model.TimeRemaining;
			setText(remaining > System.TimeSpan.Zero ? string.Format(format, remaining) : string.Empty);
		}

		protected abstract void setText (string text);
	}
}
