/*
 * Walks a guest account through registering or linking, and does nothing if the account is not a
 * guest. It shows the LinkToBeam form until the user picks an option or confirms cancelling. It
 * then runs LinkAccountFromAnonymous behind a spinner, repeating it while the server requests more
 * legal documents. On success it waits for the reward thanks screen. If the account is still a
 * guest afterwards, it starts a fresh copy of itself with the same form data. A disconnect
 * listener sets disconnected, which shortens every loop and forces Status to the disconnect code.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using solnerex.core;
using solnerex.core.account;
using solnerex.core.account.messages;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.device;
using solnerex.core.localization;
using solnerex.core.session;

using cardinal.login.authentication;
using cardinal.preferences;
using cardinal.src.account;
using cardinal.src.account.creation;
using cardinal.src.analytics;
using cardinal.src.commerce;
using cardinal.src.dialogs;
using cardinal.src.login.authentication;
using cardinal.src.login.legaldocs;
using cardinal.src.prefabs;
using cardinal.src.ui.commands;
using cardinal.login.messages.incoming;
using cardinal.src.foyer;

namespace cardinal.src.login.anonymous.commands
{
	/// <summary>
	/// The string constructor leaves data null, so execute builds a new form. The data constructor
	/// leaves analyticsContext null.
	/// </summary>
	public class RegisterAnonymousAccount : Command
	{	
		private readonly string analyticsContext;
		private DataComposition data;
		private bool disconnected;

		public RegisterAnonymousAccount(string analyticsContext)
		{			
			this.analyticsContext = analyticsContext;
		}

		public RegisterAnonymousAccount(DataComposition data = null)
		{
			this.data = data;
		}

		public bool Canceled { get; private set; }

		public ErrorInfo Status { get; private set; }

		protected override System.Collections.IEnumerator execute()
		{
			AccountComponent account = AccountProvider.Find().Account;
			// For a non-guest account, Status and Canceled keep their initial values.
			if (!account.GetOne<AccountGuestData>().IsGuest) { yield break; }

			string deviceID = OverridableDeviceID.DeviceUniqueIdentifier;

			if (data == null)
			{
				data = getLinkingData(Finder.FindOrThrow<CountryCodeProvider>().CountryCode);
			}

			// The dialog writes the clicked button into this object, and every later branch reads
			// it.
			DialogReturnData result = data.GetOne<DialogReturnData>();

			CardinalAnalytics.StartRegistrationForm(analyticsContext);
			SessionProvider session = SessionProvider.Find();
			session.AddListener<SessionProvider.Disconnected>(handle);

			{ // Sign up or Link
				bool looping = true;
				while (looping)
				{
					yield return new ShowDialog(CommonDialogs.Find().LinkToBeam, data);
					// A negative index means the form closed without a choice. After a disconnect
					// no confirmation is shown and the loop simply ends.
					if (result.ClickedButtonIndex < 0 && !disconnected)
					{
						ShowConfirmDialog confirm = new ShowConfirmDialog(
							"registration.cancel.areyousure.title", 
							"registration.cancel.areyousure.message", 
							"registration.cancel.areyousure.no", 
							"registration.cancel.areyousure.yes");

						yield return confirm;
						if (confirm.Confirmed)
						{
							CardinalAnalytics.CustomEvent("Registration_Cancel_Confirm");
							Canceled = true;
							looping = false;
						}
						else
						{
							// Declining the cancel shows the form again with the same data, so the
							// entries are kept.
							CardinalAnalytics.CustomEvent("Registration_Cancel_Return");
						}
					}
					else
					{
						looping = false;
					}
				}
			}

			LinkAccountFromAnonymous linkAccount = null;

			if (Canceled)
			{
				Status = ErrorInfo.NONE;
			}
			else if (!disconnected)
			{
				bool waitForRewards = false;

				bool legalDocsRemaining = true;
				bool legalDocsFailed = false;
				while (legalDocsRemaining && !legalDocsFailed && !disconnected)
				{
					ShowSpinner spinner = new ShowSpinner();

					// Index 1 registers a new account and index 2 links an existing one. Any other
					// index sends nothing and ends the loop.
					if (result.ClickedButtonIndex == 1)
					{
						CardinalAnalytics.SendRegistration(data);
						linkAccount = new LinkAccountFromAnonymous(true, deviceID, data, spinner);
						waitForRewards = true;
					}
					else if (result.ClickedButtonIndex == 2)
					{
						linkAccount = new LinkAccountFromAnonymous(false, deviceID, data, spinner);
						waitForRewards = true;
					}
					else
					{
						linkAccount = null;
						waitForRewards = false;
						legalDocsRemaining = false;
					}

					if (linkAccount != null)
					{
						spinner.Execute();
						yield return linkAccount.Execute();
						Status = linkAccount.Status();
						// While this is true, MultiSignLegalDocs runs and the link command is sent
						// again on the next pass.
						legalDocsRemaining = linkAccount.MoreDocsRequired;
						yield return spinner.CloseAndWait();

						if (linkAccount.DoNotShowThanks)
						{
							waitForRewards = false;
						}

						if (legalDocsRemaining)
						{
							MultiSignLegalDocs legalDocs = new MultiSignLegalDocs(deviceID, null, CommonDialogs.Find().GetDialog("LegalDocs"));
							yield return legalDocs.Execute();

							bool docsSucceeded = legalDocs.Status().Succeeded;
							if (!docsSucceeded && !disconnected)
							{
								legalDocsFailed = true;
								string error;
								// This code is handled like a cancel, with its own message key.
								// Other failures show a connection error.
								if (legalDocs.Status().Code == 3600002)
								{
									Canceled = true;
									error = "legalDocs.userRejectedDocError.linkAccount";
								}
								else
								{
									error = "login.connectionError";
								}
								yield return new ShowError("legalDocs.error.title", error, legalDocs.Status());
							}
							else
							{
								// After the documents are signed successfully, the flow pauses
								// five seconds behind a spinner before the request is resent.
								yield return new WaitForFramesAndSeconds(0, 5f).WithSpinner();
							}
						}
					}
				}

				if (disconnected)
				{
					Status = (ErrorInfo)(-3);
				}
				else if (!Canceled)
				{
					if (!legalDocsFailed)
					{
						if (Status.Succeeded)
						{
							// waitForRewards stays true only if a link command ran and no
							// overwrite dialog was shown.
							if (waitForRewards)
							{
								yield return new WaitForBeamThanks();
							}
						}
						else
						{
							// Started without yielding, so the guest check below runs while the
							// error is on screen.
							new ShowError(
								"login.authenticationError.title", 
								LoginUtil.AuthErrorToMessage(Status),
								Status).Execute();
						}
					}

					// Still a guest, so the flow restarts. Setting the index to -1 clears the old
					// choice, and the restarted flow's Status and Canceled replace this one's.
					if (account.GetOne<AccountGuestData>().IsGuest)
					{
						linkAccount = null;
						this.data.GetOne<DialogReturnData>().ClickedButtonIndex = -1;
						RegisterAnonymousAccount repeatFlow = new RegisterAnonymousAccount(this.data);
						yield return repeatFlow.Execute();
						Status = repeatFlow.Status;
						Canceled = repeatFlow.Canceled;
					}
				}
			}

			session.RemoveListener<SessionProvider.Disconnected>(handle);
		}

		/// <summary>
		/// The password, confirm-email and confirm-password fields are built from the username,
		/// email and password fields they depend on. The login fields start empty and no legal
		/// documents are presigned.
		/// </summary>
		private DataComposition getLinkingData(string countryCode)
		{
			ACUsername username = new ACUsername();
			ACPassword password = new ACPassword(username);
			ACEmail email = new ACEmail();

			return new DataComposition(
				new DialogReturnData(),
				new FormValidationGroup("AccountCreation",
					username,
					email,
					password,
					new ACConfirmEmail(email),
					new ACConfirmPassword(password),
					new ACFirstname(),
					new ACLastname(),
					new ACSecurityAnswer(),
					new ACSecurityQuestion(),
					new ACCoppaCompliant(),
					new ACLanguage(TextLocalization.CurrentLocale),
					new ACCountry(countryCode)),
				new ACPromotionalEmails(),
				new FormValidationGroup("Login",
					new cardinal.narthex.data.LoginUsernameData(
						string.Empty),
					new cardinal.narthex.data.LoginPasswordData(
						string.Empty)),
				new PresignedLegalDocs());
		}

		private void handle(SessionProvider.Disconnected msg)
		{
			disconnected = true;
			Status = (ErrorInfo)(-3);
		}
	}
}
