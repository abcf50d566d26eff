/*
 * Each frame, makes the attached Selectable interactable only when the match is initialized, no
 * mulligan is active and the match end is not ready, writing the flag only when it changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.match.UI {
	[ RequireComponent( typeof( Selectable ) ) ]
	class DisableButtonOnMulligan : MonoBehaviour {
		private HydraMatchData match;
		private Selectable uiElement;

		private void Start() {
			uiElement = GetComponent< Selectable >();
			match = HydraMatchData.Find();
		}

		private void Update() {
			var enable = match.Initialized
						 && !match.Mulligan.Active
						 && !match.MatchEnd.Ready;
			if ( uiElement.interactable != enable ) {
				uiElement.interactable = enable;
			}
		}
	}
}
