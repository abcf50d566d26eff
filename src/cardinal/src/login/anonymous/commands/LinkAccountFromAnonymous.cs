/*
 * Sends either a new-account registration or a link-to-existing-account request over the session,
 * waits for the server's reply and records the outcome for the caller. The reply handlers,
 * registered at the start of execute, set registrationResponseReceived, and execute checks that
 * flag once per frame before it goes on. If the form carries presigned legal documents, it signs
 * them after the reply and sends the request again when signing fails. An "already linked" reply
 * opens an overwrite warning dialog, and confirming it logs in with the entered credentials.
 * Cleanup removes the listeners at the end of execute, when the session disconnects, or after an
 * overwrite succeeds.
 */
using System;
using System.Collections;
using System.Linq;

using UnityEngine;

using solnerex.core;
using solnerex.core.account;
using solnerex.core.account.messages;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.device;
using solnerex.core.localization;
using solnerex.core.session;

using cardinal.narthex.data;
using cardinal.src.account;
using cardinal.src.account.creation;
using cardinal.src.account.messages.incoming;
using cardinal.src.account.messages.outgoing;
using cardinal.src.login.authentication;
using cardinal.src.login.legaldocs;
using cardinal.src.ui.commands;
using cardinal.util;

namespace cardinal.src.login.anonymous.commands
{
	/// <summary>
	/// Callers read Status(), MoreDocsRequired and DoNotShowThanks after Execute finishes. Only the
	/// BeamError and AuthenticationFailed handlers assign status, so a successful link leaves it at
	/// its initial value.
	/// </summary>
	public class LinkAccountFromAnonymous : Command, IFailable
	{
		private readonly SessionProvider session;
		private readonly bool isNewAccount;
		private readonly string deviceID;
		private readonly ShowSpinner spinner;

		/// <summary>
		/// The linked, BeamError, RequiredLegalDocs and failure replies set this flag, either
		/// directly or when the overwrite dialog finishes. execute resets it before each request is
		/// sent.
		/// </summary>
		private bool registrationResponseReceived;
		/// <summary>
		/// True from the moment the overwrite is confirmed until AuthenticationSuccessful or
		/// AuthenticationFailed clears it.
		/// </summary>
		private bool waitingForOverwrite;

		private DataComposition formData;
		private ErrorInfo status;
		private AccountProvider accountProvider;

		public LinkAccountFromAnonymous(bool isNewAccount, string deviceID, DataComposition formData, ShowSpinner spinner = null)
		{
			session = SessionProvider.Find();

			this.isNewAccount = isNewAccount;
			this.deviceID = deviceID;
			this.formData = formData;
			this.spinner = spinner;
		}

		public bool MoreDocsRequired { get; private set; }

		public bool DoNotShowThanks { get; private set; }

		public DataComposition FormData { get { return formData; } }

		public BEAMAccountLinked AccountLinked { get; private set; }

		public ErrorInfo Status()
        {
			return status;
        }

		protected override IEnumerator execute()
		{
			if (session != null)
			{
				// Throws before any listener is added if no AccountProvider exists. The handlers
				// depend on accountProvider.Account, so it must be set before the first reply can
				// arrive.
				Finder.FindOrThrow(out accountProvider);
				session.AddListener<SessionProvider.Disconnected>(OnDisconnect);
				session.AddListener<BEAMAccountLinked>(handle);
				session.AddListener<cardinal.login.messages.incoming.BeamError>(handle);
				session.AddListener<AuthenticationFailed>(handle);
				session.AddListener<cardinal.login.messages.incoming.RequiredLegalDocs>(handle);

				// Each pass sends one request. A second pass happens only when presigned documents
				// exist and SignAll returns false.
				bool retry = true;
				while (retry)
				{
					// Reset on every pass, so a RequiredLegalDocs reply from an earlier pass does
					// not carry over.
					MoreDocsRequired = false;
					registrationResponseReceived = false;

					if (isNewAccount)
					{
						InAppRegistration message = getNewAccountMessage(formData);
						session.Write(message);
					}
					else
					{
						LinkToBEAMAccount message = getExistingAccountMessage(formData);
						session.Write(message);
					}
					while (!registrationResponseReceived) { yield return null; }
					PresignedLegalDocs presigned = formData.GetOne<PresignedLegalDocs>();
					if (presigned.Count > 0)
					{
						// Example: with two presigned docs and SignAll returning true, retry
						// becomes false and the loop ends after the two-second wait.
						retry = !presigned.SignAll(deviceID);
						yield return new WaitForSeconds(2);
					}
					else
					{
						retry = false;
					}
				}

				// After a link, the code waits until the server-side change clears the guest flag.
				// Initialized is checked again each frame so the wait also ends if the provider
				// stops being initialized.
				if (AccountLinked != null && accountProvider.Initialized)
				{
					AccountGuestData guestData = accountProvider.Account.GetOne<AccountGuestData>();
					while (accountProvider.Initialized && guestData.IsGuest) { yield return null; }
					if (accountProvider.Initialized) { HockeyUtil.SetUserInfo(); }
				}
			}
			else
			{
				Debug.LogError("Unable to create account without valid session");
			}

			Cleanup();
		}

		private InAppRegistration getNewAccountMessage(DataComposition data)
		{
			InAppRegistration message = new InAppRegistration()
			{
				Username = data.GetOne<ACUsername>().GetValue(),
				Email = data.GetOne<ACEmail>().GetValue(),
				Password = data.GetOne<ACPassword>().GetValue(),
				PasswordConfirmation = data.GetOne<ACConfirmPassword>().GetValue(),
				FirstName = data.GetOne<ACFirstname>().GetValue(),
				LastName = data.GetOne<ACLastname>().GetValue(),
				SecurityQuestionAnswer = data.GetOne<ACSecurityAnswer>().GetValue(),
				IsCoppaCompliant = data.GetOne<ACCoppaCompliant>().GetValue(),
				CountryCode = data.GetOne<ACCountry>().GetValue(),
				SecurityQuestion = data.GetOne<ACSecurityQuestion>().GetValue(),
				DeviceID = deviceID,
				Language = data.GetOne<ACLanguage>().GetValue(),
				OptInOffers = data.GetOne<ACPromotionalEmails>().GetValue(),
				LegalDocIdsAgreedTo = Finder.FindOrThrow<LegalDocQueue>().SignedDocs.ToArray()
			};
			return message;
		}

		/// <summary>
		/// The device id comes from DeviceUniqueIdentifier.ID rather than the deviceID field. The
		/// account id is that of the current guest account.
		/// </summary>
		private LinkToBEAMAccount getExistingAccountMessage(DataComposition data)
		{
			LinkToBEAMAccount message = new LinkToBEAMAccount()
			{
				solnerexAccountID = accountProvider.Account.AccountID,
				deviceID = DeviceUniqueIdentifier.ID,
				username = data.GetOne<LoginUsernameData>().GetValue(),
				password = data.GetOne<LoginPasswordData>().GetValue()
			};
			return message;
		}

		private void handle(BEAMAccountLinked msg)
		{
			AccountLinked = msg;
            registrationResponseReceived = true;
			// The local username is taken from whichever form was submitted: the registration form
			// for a new account, the login form for an existing one.
			accountProvider.Account.UpdateUsername(isNewAccount 
				? formData.GetOne<ACUsername>().GetValue() 
				: formData.GetOne<LoginUsernameData>().GetValue());
		}

		private void handle(cardinal.login.messages.incoming.BeamError msg)
		{
			// A 401 maps to a fixed code. Any other HTTP status is converted by
			// Get_BEAM_AUTH_HTTP_ERROR.
			if (msg.HttpStatus == 401)
            {
				status = (ErrorInfo)1499999;
            }
			else
            {
				status = (ErrorInfo)AuthenticationErrorCodes.Get_BEAM_AUTH_HTTP_ERROR(msg.HttpStatus);
            }
            registrationResponseReceived = true;
		}

		private void handle(AuthenticationFailed msg)
		{
			// For this reason id the wait is not ended here. The overwrite dialog runs as a
			// separate command and sets registrationResponseReceived when it finishes.
			if (msg.Reason.ID.Equals("attempt.to.link.already.linked.account"))
			{
				warnLinkOverwrite().AsCommand().Execute();
			}
			else
			{
				status = (ErrorInfo)AuthenticationErrorCodes.Get_BEAM_AUTH_FAILED(msg);
                registrationResponseReceived = true;
                // Clearing this also releases a pending overwrite coroutine that is waiting for
                // its authentication result.
                waitingForOverwrite = false;
			}
		}

		private void handle(AuthenticationSuccessful msg)
		{
			// Has an effect only while an overwrite is pending: it logs out, removes all listeners
			// and loads the Foyer scene.
			if (waitingForOverwrite)
			{
				waitingForOverwrite = false;
				session.Logout();
				Cleanup();

				new ChangeScene(SceneName.Foyer, true, true).Execute();
			}
		}

		private void handle(cardinal.login.messages.incoming.RequiredLegalDocs msg)
		{
			registrationResponseReceived = true;
			MoreDocsRequired = true;
		}

		private IEnumerator warnLinkOverwrite()
		{
			// Set before the dialog opens, so the caller skips the thanks screen whichever button
			// is pressed.
			DoNotShowThanks = true;

			if (spinner != null)
            {
				// The spinner is closed first so the dialog is not covered by it.
				yield return spinner.CloseAndWait();
            }

			DialogReturnData warningReturn = new DialogReturnData();
			yield return new ShowDialog(
				CommonDialogs.Find().GetDialog("LinkOverwriteWarning"),
					new DataComposition(warningReturn)).Execute();

			// Button index 1 accepts the overwrite; any other index goes straight to ending the
			// wait.
			if (warningReturn.ClickedButtonIndex == 1)
			{
				waitingForOverwrite = true;
				session.AddListener<AuthenticationSuccessful>(handle);

				object message = new cardinal.login.messages.outgoing.AuthenticateWithUsernamePassword(
					formData.GetOne<LoginUsernameData>().GetValue(),
					formData.GetOne<LoginPasswordData>().GetValue(),
					deviceID);
				session.Write(message);

				while (waitingForOverwrite) { yield return null; }
			}
            
            // Reached on both branches, which releases execute's wait for a response.
            registrationResponseReceived = true;
		}

		private void OnDisconnect(SessionProvider.Disconnected msg)
		{
			Cleanup();
		}

		private void Cleanup()
		{
			session.RemoveListener<SessionProvider.Disconnected>(OnDisconnect);
			session.RemoveListener<BEAMAccountLinked>(handle);
			session.RemoveListener<cardinal.login.messages.incoming.BeamError>(handle);
			session.RemoveListener<AuthenticationFailed>(handle);
			session.RemoveListener<cardinal.login.messages.incoming.RequiredLegalDocs>(handle);
			session.RemoveListener<AuthenticationSuccessful>(handle);
		}

		#region Explicit IFailable Implementation
		/// <summary>
		/// Forwards to the base Command's Completed flag.
		/// </summary>
		bool IFailable.Completed { get { return this.Completed; } }
		#endregion
	}
}
