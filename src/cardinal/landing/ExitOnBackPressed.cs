/*
 * Quits the application when a back press reaches it on Android, and keeps its back-press handler
 * registered only while the component is enabled.
 */
using cardinal.src.common;

using solnerex.core;
using solnerex.core.commands;


using UnityEngine;

namespace cardinal.landing {
	public class ExitOnBackPressed : MonoBehaviour {
		private EventNotifierManager eventNotifierManager;
		private bool registered;

		private void Start() {
			Finder.FindOrThrow(out eventNotifierManager);

			// OnEnable runs before Start, while the manager is still null, so the first
			// registration happens here; the flag stops a second one.
			register();
		}

		private void register() {
			if(eventNotifierManager != null && !registered) {
				registered = true;
				eventNotifierManager.Register("BackPressed", 3, handleBackPressed);
			}
		}

		private void OnEnable() {
			register();
		}

		private void OnDisable() {
			if(registered) {
				registered = false;
				eventNotifierManager.UnRegister("BackPressed", 3, handleBackPressed);
			}
		}

		private bool handleBackPressed() {
			bool result;

			if(Application.platform == RuntimePlatform.Android) {
				new ExitApplication().Execute();
				result = true;
			} else {
				result = false;
			}

			return result;
		}
	}
}
