/*
 * Shows the registration thanks dialog once a reward is known. With ShowPackTutorial set, it shows
 * the dialog at once with no reward. Otherwise it loads notifications, waits for a
 * RegistrationRewarded message if none is stored yet, shows the reward, and acknowledges the
 * notification after the dialog closes.
 */
using System.Collections;

using cardinal.preferences;
using cardinal.src.account.messages.incoming;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.notifications;
using solnerex.core.notifications.messages.incoming;
using solnerex.core.session;

namespace cardinal.src.login.anonymous.commands
{
	public class WaitForBeamThanks : Command
	{
		/// <summary>
		/// Cleared by the RegistrationRewarded listener, which ends the per-frame wait.
		/// </summary>
		private bool waiting;

		protected override IEnumerator execute()
		{
			if (Prefs.ShowPackTutorial)
			{
				yield return new ShowBeamThanks(null);
			}
			else
			{
				var notifications = Finder.FindOrThrow<Notifications>();

				yield return new LoadAsyncData(notifications);
				Notification msg;
				if (!notifications.TryGet<RegistrationRewarded>(out msg))
				{
					var session = Finder.FindOrThrow<SessionProvider>();
					session.AddListener<RegistrationRewarded>(stopWaiting);
					waiting = true;

					while (waiting)
                    {
						yield return null;
                    }

					session.RemoveListener<RegistrationRewarded>(stopWaiting);
					// msg is taken from this second lookup, made after the message has arrived.
					notifications.TryGet<RegistrationRewarded>(out msg);
				}

				yield return new ShowBeamThanks((RegistrationRewarded)msg.Payload);
				// Acknowledged only after the thanks dialog has finished.
				notifications.Acknowledge(msg);
			}
		}

		private void stopWaiting()
        {
			waiting = false;
        }
    }
}
