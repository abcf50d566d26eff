/*
 * Connects to the gateway, waiting out throttling behind a queue dialog, and turns any failure
 * into an error screen that exits the app. execute repeats ConnectToGateway until an attempt
 * either fails or returns no throttle reply. Each retry carries the session ID from the previous
 * throttle reply, and setWait keeps one shared dialog up to date. After the loop the dialog is
 * closed, and the final status decides which error, if any, is shown.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.networking.wargServer;
using solnerex.core.session;
using solnerex.core.wargServer;
using cardinal.src.ui.commands;
using UnityEngine;
using cardinal.src.login.commands;
using System.Collections.Generic;
using cardinal.preferences;

namespace cardinal.src.foyer.commands
{
	public class ConnectWithUI : Command, IFailable
	{
		private readonly string hostname;
		private readonly int port;
		private readonly string countryCode;
		private readonly string deviceID;

		private ErrorInfo status = ErrorInfo.NONE;

		public ConnectWithUI(string hostname, int port, string countryCode, string deviceID)
		{
			this.hostname = hostname;
			this.port = port;
			this.countryCode = countryCode;
			this.deviceID = deviceID;
		}


		public ErrorInfo Status()
		{
			return status;
		}


		public WargSession Session { get; private set; }


		protected override IEnumerator execute()
		{
			SessionID sessionID = null;
			bool? connectIsSuccess = null;
			ConnectToGateway connect = null;
			ShowDialog waitDialog = null;
			LoginWait waitData = null;

			// connectIsSuccess stays null while the gateway throttles, so each throttle reply
			// leads to another connect attempt after the wait.
			while (connectIsSuccess == null)
			{
				connect = new ConnectToGateway(hostname, port, Prefs.GatewayUseSSL.Get(), countryCode, deviceID, sessionID);
				foreach (var step in connect)
				{
					yield return step;
				}

				if (connect.Status().Failed)
				{
					connectIsSuccess = false;
				}
				else if (connect.Throttle != null)
				{
					sessionID = connect.Throttle.SessionID;
					setWait(ref waitDialog, ref waitData, connect.Throttle);
					// A wait time of zero or less falls back to a fixed 5-second pause, so
					// WaitTime 0 waits 5 s and WaitTime 12 waits 12 s.
					if (connect.Throttle.WaitTime <= 0)
					{
						yield return new WaitForSeconds(5);
					}
					else
					{
						yield return new WaitForSeconds(connect.Throttle.WaitTime);
					}
				}
				else
				{
					connectIsSuccess = true;
				}
			}

			// Session and status are taken from the last attempt even when that attempt failed.
			Session = connect.Session;
			status = connect.Status();

			if (waitDialog != null)
			{
				yield return waitDialog.CloseAndWait();
				waitDialog = null;
			}

			if (status.Failed)
			{
				if (ConnectionErrorCodes.IsUpgradeError(status))
				{
					yield return new UpgradeErrorCommand(status).Execute();
				}
				else if (status.Code == 1010020)
				{
					yield return new ShowError("login.authenticationError.title", "com.sylevia.gateway.service.ServerMaintanence", status).Then(new ExitApplication(true)).Execute();
				}
				else
				{
					string error;
					if (GatewayErrorCodes.IsSocketError(status))
					{
						error = "login.connect.socketError";
					}
					else
					{
						error = "login.connectionError";
					}
					yield return new ShowError("login.authenticationError.title", error, status).Then(new ExitApplication(true)).Execute();
				}
			}
			else if (!Session.ValidAuthTypes.Contains("Hydra"))
			{
				// A connect that succeeds still ends the app when the gateway's list of valid auth
				// types lacks the one this client uses.
				yield return new ShowError("login.authenticationError.title", "login.authError", (ErrorInfo)1400110).Then(new ExitApplication(true)).Execute();
			}
		}

		/// <summary>
		/// Uses ref parameters so the dialog and its data survive across loop iterations. The first
		/// throttle reply opens the dialog without waiting for it to finish, and later replies only
		/// update the queue position and wait time.
		/// </summary>
		private static void setWait(ref ShowDialog dialog, ref LoginWait waitData, GatewayThrottled model)
		{
			if (dialog == null)
			{
				waitData = new LoginWait(model.PositionInQueue, model.WaitTime);
				var data = new global::solnerex.core.data.composition.DataComposition(new global::solnerex.core.data.composition.DataComponent[] { waitData });
				dialog = new ShowDialog(Finder.FindOrThrow<CommonDialogs>().LoginQueue, data);
				dialog.Execute();
			}
			else
			{
				waitData.Set(model.PositionInQueue, model.WaitTime);
			}
		}

		bool IFailable.Completed { get { return base.Completed; } }
	}
}
