/*
 * Deactivates its GameObject at Start when the current demo-mode flags share any bit with the
 * configured flavor flags.
 */
using UnityEngine;
using solnerex.core.util;
using cardinal.preferences;

namespace cardinal.src.demo {
	public class DisableIfInDemoFlavor : MonoBehaviour {
		[SerializeField, EnumFlags]
		private DemoModeFlavors flavor = DemoModeFlavors.PlayModesOnly;

		void Start () {
			DemoModeFlavors demoFlavor = Prefs.DemoMode;

			// A nonzero AND means at least one configured flavor is active, so the object is
			// hidden; with no demo flags set, it stays active.
			var isNotTargetFlavor = (flavor & demoFlavor) == 0;

			gameObject.SetActive(isNotTargetFlavor);
		}
	}
}
