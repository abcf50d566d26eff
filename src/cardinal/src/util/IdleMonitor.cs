/*
 * Logs the user out after a set time without input, measured in unscaled time so time-scale
 * changes don't affect it. The Start coroutine polls every frame. On timeout it logs out, clears
 * alerts and routes through the Purgatory and Foyer scenes.
 */
using System.Collections;

using UnityEngine;

using solnerex.core;
using solnerex.core.session;
using solnerex.core.input;
using solnerex.core.alerts;
using solnerex.core.commands;

using cardinal.preferences;
using cardinal.src.ui.commands;

namespace cardinal.src.util
{
	public class IdleMonitor : MonoBehaviour
	{
		IEnumerator Start()
		{
			SessionProvider session = Finder.FindOrThrow<SessionProvider>();
			InputManager input = Finder.FindOrThrow<InputManager>();
			while (true)
			{
				// A user can input outside of the application; only inputs made
				// while the app has focus keep the session alive.
				if(this.hasFocus)
                {
					if (Input.anyKeyDown || input.AnyPressStarted)
                    {
                        lastInput = Time.unscaledTime;
					}
				}
				
				// A timeout of 0 or less disables the check. Otherwise minutes become seconds, so
				// 15 gives a limit of 900 seconds after the last input.
				int timeout = Prefs.IdleTimeoutMinutes;
				var timeoutTriggered = timeout > 0 && Time.unscaledTime > lastInput + timeout * 60;

				if (!timeoutTriggered)
				{
					yield return null;
				}
				else
				{
					// Session timeout
					session.Logout();

					// Wipe out sticky alerts.
					AlertQueue alerts = Finder.FindOrThrow<AlertQueue>();
					while (alerts.Count > 0)
					{
						alerts.Dequeue();
					}
					yield return CommandUtil.Execute(new ChangeScene(SceneName.Purgatory, true, true));
					yield return new ShowDialog(Finder.FindOrThrow<CommonDialogs>().MessagePrefab, MessageDialog.Create("inactivity.button", "inactivity.message", false, "inactivity.button"));
					yield return new ChangeScene(SceneName.Foyer);

					// Restarting the clock after returning to the Foyer keeps the timeout from
					// firing again on the very next frame.
					lastInput = Time.unscaledTime;
				}
			}
		}

		private void Awake() {
			// Replaces the NaN start value before Start runs. A NaN lastInput would make the
			// comparison always false.
			lastInput = Time.unscaledTime;
		}

		private void OnApplicationFocus(bool hasFocus) {
			this.hasFocus = hasFocus;
			if (hasFocus) {
				lastInput = Time.unscaledTime;
			}
		}

		private void OnApplicationPause(bool isPaused) {
			if (!isPaused) {
				lastInput = Time.unscaledTime;
			}
		}

		private bool hasFocus = true;
		private float lastInput = float.NaN;
	}
}
