/*
 * Runs the in-app registration flow. It shows the account form over the foyer panel and, when the
 * user submits, sends an InAppRegistration over the session. The response is turned into
 * Authentication or an error status. While the form is open, the command also handles
 * exit-application requests by posting the form state before the application closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.account;
using cardinal.src.account.creation;
using cardinal.src.account.messages.outgoing;
using cardinal.src.analytics;
using cardinal.src.dialogs;
using cardinal.src.login.authentication;
using solnerex.core;
using solnerex.core.appsflyer;
using solnerex.core.account.messages;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.endorsement;
using solnerex.core.wargServer;
using UnityEngine;
using solnerex.core.client;

namespace cardinal.src.foyer.commands
{
	public class CreateAccount : Command, IFailable, IRequestHandler<ExitApplicationRequest>
	{
		private readonly WargSession session;
		private readonly string deviceID;
		private readonly RectTransform panelRoot;
		private readonly string countryCode;
		private TextLocalization.Locale locale;
		private readonly IDialog prefab;
		private readonly cardinal.login.messages.incoming.RequestedHydraAuthToken authToken;
		/// <summary>
		/// Only written on a failed send or an unsuccessful response; a cancel or a successful
		/// login leaves it at its default.
		/// </summary>
		private ErrorInfo status;
		private DataComposition formData;
		
		public AuthenticationSuccessful Authentication { get; private set; }
		public InAppRegistration Registration { get; private set; }

		/// <summary>
		/// Registration is null only when the dialog closed with a button other than index 0, so
		/// success plus null means the user backed out.
		/// </summary>
		public bool Canceled
		{
			get { return status.Succeeded && Registration == null; }
		}

		public ErrorInfo Status()
		{
			return status;
		}
		
		/// <summary>
		/// Held so the subscription made in execute can be removed at its end.
		/// </summary>
		private SubscribableEndorser<ExitApplicationRequest> exitEndorser = null;
		/// <summary>
		/// Seconds that Handle waits for the exit event to post.
		/// </summary>
		const float TIMEOUT = 5f;
		const int ACCOUNT_CREATE_ERROR = 1400080;

		public CreateAccount(WargSession session, string deviceID, cardinal.login.messages.incoming.RequestedHydraAuthToken authToken, string countryCode, TextLocalization.Locale locale)
		{
			this.session = session;
			this.deviceID = deviceID;
			this.authToken = authToken;
			this.countryCode = countryCode;
			this.locale = locale;

			// Throws through FindOrThrow when no FoyerSceneControl exists, so this command can
			// only be built while the foyer is present.
			var foyer = Finder.FindOrThrow<FoyerSceneControl>();
			panelRoot = foyer.PanelRoot;
			prefab = foyer.AccountCreatePrefab;
		}

		protected override IEnumerator execute()
		{
			CardinalAnalytics.StartRegistrationForm("FirstRun");
			formData = getFormComposition();
			
			var result = new DialogReturnData();
			// The dialog writes the clicked button into this object, which is read after the panel
			// closes.
			formData.Add(result);

			// Subscribed only after formData is built, so Handle never posts a null form.
			if (Finder.TryFind(out exitEndorser))
			{
				exitEndorser.Subscribe(this);
			}
			
			// ShowPanel is enumerated inline, so this command yields each of its steps and
			// continues only once the panel has closed.
			foreach (var step in new ShowPanel(panelRoot, prefab, formData))
			{
				yield return step;
			}

			if (result.ClickedButtonIndex != 0)
			{
				CardinalAnalytics.ExitRegistrationForm(formData);
				Registration = null;
			}
			else
			{
				CardinalAnalytics.SendRegistration(formData);
				Registration = getMessage(formData);
				Registration.DeviceID = deviceID;
				// The request is given 30 seconds and runs behind a spinner.
				var create = new WriteAndRead(session, Registration, 30f);
				yield return create.WithSpinner().Execute();

				// Any response type other than the three below, like a failed send, maps to
				// ACCOUNT_CREATE_ERROR.
				if (create.Status().Failed)
				{
					status = (ErrorInfo)ACCOUNT_CREATE_ERROR;
				}
				else if (create.Response is AuthenticationSuccessful)
				{
					Authentication = (AuthenticationSuccessful)create.Response;

					// An exception while reporting the registration is only logged, so
					// Authentication stays set.
					try
					{
						var eventData = new Dictionary<string, string>();
						eventData.Add("af_registration_method", "InApp");
						eventData.Add("af_customer_user_id",((AuthenticationSuccessful)create.Response).Account.AccountID.ToString());
						AppsFlyer.trackRichEvent("af_complete_registration", eventData);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
				else if (create.Response is cardinal.login.messages.incoming.BeamError)
				{
					var error = (cardinal.login.messages.incoming.BeamError)create.Response;
					status = (ErrorInfo)AuthenticationErrorCodes.Get_BEAM_AUTH_HTTP_ERROR(error.HttpStatus);
				}
				else if (create.Response is AuthenticationFailed)
				{
					var response = (AuthenticationFailed) create.Response;
					status = (ErrorInfo)AuthenticationErrorCodes.Get_BEAM_AUTH_FAILED(response);
				}
				else
				{
					status = (ErrorInfo)ACCOUNT_CREATE_ERROR;
				}
			}
			
			// Unsubscribing here ends exit handling once the flow is done; the form data it posts
			// would no longer be current.
			if(exitEndorser != null)
			{
				exitEndorser.Unsubscribe(this);
			}
		}
		
		/// <summary>
		/// Defines the inputs and rules to validate on the registration form.
		/// </summary>
		/// <returns>A <seealso cref="DataComposition"/> defining all fields, rules, and outputs.</returns>
		private DataComposition getFormComposition()
		{
			// Password and the two confirm fields receive the field instance they depend on, and
			// those same instances go into the composition.
			var username = new ACUsername();
			var password = new ACPassword(username);
			var email = new ACEmail();
			var confirmEmail = new ACConfirmEmail(email);
			var confirmPassword = new ACConfirmPassword(password);

			var composition = new DataComposition(
				username,
				email,
				password,
				confirmEmail,
				confirmPassword,
				new ACFirstname(),
				new ACLastname(),
				new ACSecurityAnswer(),
				new ACCoppaCompliant(),
				new ACSecurityQuestion(),
				new ACLanguage(locale),
				new ACCountry(countryCode),
				new ACPromotionalEmails());

			return composition;
		}

		private static InAppRegistration getMessage(DataComposition data)
		{
			var message = new InAppRegistration();
			// GetOne is looked up by type, so each field type appears exactly once in
			// getFormComposition.
			message.Username = data.GetOne<ACUsername>().GetValue();
			message.Email = data.GetOne<ACEmail>().GetValue();
			message.Password = data.GetOne<ACPassword>().GetValue();
			message.PasswordConfirmation = data.GetOne<ACConfirmPassword>().GetValue();
			message.FirstName = data.GetOne<ACFirstname>().GetValue();
			message.LastName = data.GetOne<ACLastname>().GetValue();
			message.SecurityQuestionAnswer = data.GetOne<ACSecurityAnswer>().GetValue();
			
			message.IsCoppaCompliant = data.GetOne<ACCoppaCompliant>().GetValue();
            message.CountryCode = data.GetOne<ACCountry>().GetValue();
            message.SecurityQuestion = data.GetOne<ACSecurityQuestion>().GetValue();
			message.Language = data.GetOne<ACLanguage>().GetValue();
			message.OptInOffers = data.GetOne<ACPromotionalEmails>().GetValue();

			// Sent as an empty list.
			message.LegalDocIdsAgreedTo = new string[] {};

			return message;
		}
		
		// We can handle this request as many times as we want
		IEnumerator IRequestHandler<ExitApplicationRequest>.Handle(ExitApplicationRequest request)
		{
			// Posts the current form as an ExitRegistrationForm event, then yields until it
			// completes or TIMEOUT seconds pass, whichever comes first.
			var timeout = Time.time + TIMEOUT;

			var post = new SendEvent("ExitRegistrationForm", new RegistrationFormData(formData));
			CommandUtil.Execute(post);

			while(post.Completed == false && Time.time < timeout)
			{
				yield return null;
			}
		}
	}
}
