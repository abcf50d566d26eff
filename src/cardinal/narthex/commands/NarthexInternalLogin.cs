/*
 * Builds and sends an authentication request as a coroutine command. It attaches login, auth mode,
 * dialog and locale data components to its own game object and composes them with the session
 * provider into a SessionRequest. It then stamps the connection's game name onto the payload and
 * sends the request through the connection, passing itself as the IFailable. An optional behaviour
 * is disabled while the send runs and restored afterwards. The data components are destroyed once
 * the send has finished.
 */
using System.Collections;
using hydra.enums;
using UnityEngine;
using cardinal.narthex.data;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.session;
using solnerex.core.util;

namespace cardinal.narthex.commands
{
	public class NarthexInternalLogin : Command
	{
		/// <summary>
		/// Holds the auth mode that was selected in the dropdown data when execute ran; it stays
		/// null until then.
		/// </summary>
		public string AuthType { get; private set; }

		private readonly SessionProvider sessionProvider;
		/// <summary>
		/// This is optional; when it is set, it is disabled while the request is in flight.
		/// </summary>
		private readonly MonoBehaviour enableWhenIdle;

		private NarthexConnect connection;

		public NarthexInternalLogin(SessionProvider sessionProvider, NarthexConnect connection, MonoBehaviour enableWhenIdle)
		{
			this.connection = connection;
			this.sessionProvider = sessionProvider;
			this.enableWhenIdle = enableWhenIdle;
		}

		protected override IEnumerator execute()
		{
			LoginUsernameData loginUsernameData = gameObject.GetOrAddComponent<LoginUsernameData>();
			LoginPasswordData loginPasswordData = gameObject.GetOrAddComponent<LoginPasswordData>();
			AuthModesData loginAuthModeTokenData = gameObject.GetOrAddComponent<AuthModesData>();

			DialogReturnData dialogReturnData = gameObject.GetOrAddComponent<DialogReturnData>();

			LocaleDropdownData localeDropdownData = gameObject.GetOrAddComponent<LocaleDropdownData>();

			DataComposition comp = new DataComposition(sessionProvider, loginUsernameData, loginPasswordData, loginAuthModeTokenData, new EmailMarketingDataComposer(sessionProvider), localeDropdownData, dialogReturnData);
			SessionRequest request = HydraConstants.SessionRequest<AuthenticateRequest>(comp);

			AuthType = loginAuthModeTokenData.SelectedValue;
			AuthenticateRequest authenticateRequest = request.GetPayload<AuthenticateRequest>();
			authenticateRequest.BeamAppAbbreviation = connection.NarthexGame;
			authenticateRequest.Anycode = false;

			// The prior state is saved so that a behaviour that was already disabled stays
			// disabled after the send.
			bool wasEnabled = false;
			if(enableWhenIdle != null)
			{
				wasEnabled = enableWhenIdle.enabled;
				enableWhenIdle.enabled = false;
			}

			yield return connection.SendMatchRequestInParallel(request, (IFailable)this, true);

			if(enableWhenIdle != null)
				enableWhenIdle.enabled = wasEnabled;

			Destroy(loginUsernameData);
			Destroy(loginPasswordData);
			Destroy(localeDropdownData);
			Destroy(loginAuthModeTokenData);
			Destroy(dialogReturnData);
		}
	}
}
