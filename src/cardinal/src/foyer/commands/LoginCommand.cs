/*
 * Signs the player in as an enumerable command and reports the outcome in Succeeded, which starts
 * false and becomes true only on paths that reach an authenticated session. A valid command-line
 * token short-circuits everything into one AuthenticateDevice call. Otherwise, when the connection
 * succeeds, it shows either a Facebook takeover form or a device-token flow with a login-or-create
 * choice. It then runs the login form, account creation and legal-document signing in order
 * against the shared session composition. Without a connection it shows the offline menu if an
 * earlier access token exists, or a network error followed by exit.
 */
using cardinal.login.authentication;
using cardinal.login.messages.incoming;
using cardinal.login.messages.outgoing;
using cardinal.src.analytics;
using cardinal.src.commerce.commands;
using cardinal.src.login;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.session;
using solnerex.core.settings.config.definitions;
using System;
using System.Collections;

namespace cardinal.src.foyer.commands
{
	public class LoginCommand : Command
	{
		public LoginCommand()
		{
		}

		public bool Succeeded
		{
			get;
			private set;
		}

		protected override IEnumerator execute()
		{
			CommandExecutor executor = new CommandExecutor();
			GetCountryCode getCountryCode = new GetCountryCode();
			string countryCode;
			ConnectWithUI connection;
			CommandLineAuth commandLineAuth;
			ShowLoginForm takeoverLoginForm;
			BoolConfigDefinition definition;
			solnerex.core.settings.config.Config config;
			Succeeded = false;
			// The country code is fetched first because CreateAccount needs it after the login
			// form.
			yield return executor.Execute(getCountryCode);
			countryCode = getCountryCode.Result;
			connection = new ConnectWithUI();
			yield return executor.Execute(connection);
			SessionProvider sessionProvider = Finder.FindOrThrow<SessionProvider>();
			commandLineAuth = new CommandLineAuth();
			if (!commandLineAuth.Valid)
			{
				if (connection.Connected)
				{
					takeoverLoginForm = new ShowLoginForm();
					definition = new TakeoverLoginToFacebook();
					config = Finder.FindOrThrow<solnerex.core.settings.config.Config>();
					if (config[definition].Value)
					{
						AuthenticateFacebookUser authenticate = new AuthenticateFacebookUser();
						// This lambda runs only if the form fails; it then builds
						// AuthenticateFacebookUser from the access token in the form's data.
						yield return executor.Execute(takeoverLoginForm, (ErrorInfo error) => {
							authenticate.AccessToken = ((FacebookLoginForm.FacebookData)takeoverLoginForm.FormData).AccessToken;
							return authenticate;
						});
					}
					else
					{
						AuthenticateDevice authenticate = new AuthenticateDevice();
						WriteAndRead writeAndRead = new WriteAndRead();
						RequestedHydraAuthToken response;
						{
							// Nested enumerators are stepped by hand inside try/finally, so
							// disposing this command in the middle of a step also disposes the
							// inner enumerator.
							IEnumerator iterator = writeAndRead.Execute<RequestedHydraAuthToken, RequestHydraAuthToken>();
							try
							{
								while (iterator.MoveNext())
								{
									yield return iterator.Current;
								}
							}
							finally
							{
								IDisposable disposable = iterator as IDisposable;
								if (disposable != null)
								{
									disposable.Dispose();
								}
							}
							response = writeAndRead.Response;
						}
						if (response != null)
						{
							authenticate.AuthToken = response.Token;
							{
								LoginOrCreateAccount.Results? choice = null;
								LoginOrCreateAccount loginOrCreate = new LoginOrCreateAccount(response.Token, r => choice = r);
								yield return executor.Execute(loginOrCreate);
								// If the dialog ends without invoking the callback, choice stays
								// null and the flow falls back to LOGIN.
								LoginOrCreateAccount.Results results = choice ?? LoginOrCreateAccount.Results.LOGIN;
								switch (results)
								{
									case LoginOrCreateAccount.Results.LOGIN:
									{
										takeoverLoginForm = new ShowLoginForm();
										break;
									}
									case LoginOrCreateAccount.Results.CREATE:
									{
										yield return executor.Execute(new RequestBeamAccountCreation(response.AccountCheckQueryParams()));
										break;
									}
								}
							}
						}
						else
						{
							takeoverLoginForm = new ShowLoginForm();
						}
					}
					ShowLoginForm showLoginForm = takeoverLoginForm;
					// Fallback for a failed login form: WargBeamAuthenticate when a command-line
					// token exists, otherwise the connection's authentication command built with
					// true; on iOS the false variant in fbCommand is used instead.
					IFailable failableCommand = (commandLineAuth.AuthToken != null ? new WargBeamAuthenticate((DataComposition)sessionProvider.Session.Composition, commandLineAuth.AuthToken) : connection.GetAuthenticationCommand((DataComposition)sessionProvider.Session.Composition, true));
					IFailable fbCommand = connection.GetAuthenticationCommand((DataComposition)sessionProvider.Session.Composition, false);
					yield return executor.Execute(showLoginForm, (ErrorInfo error) => (solnerex.assets.bundleIdentification.Platform.Current != solnerex.assets.bundleIdentification.Platform.iOS ? failableCommand : fbCommand));
					if (showLoginForm.Succeeded)
					{
						CreateAccount createAccount = new CreateAccount((DataComposition)sessionProvider.Session.Composition, (DataComposition)showLoginForm.FormData.LoginRequest, countryCode);
						{
							// CreateAccount runs with an ExceptionHandler for
							// AccountAlreadyLinked; whatever the result, the signed-in user ID
							// checked below decides whether to continue.
							IEnumerator createIterator = executor.Execute<CreateAccountResponse>(createAccount, new ExceptionHandler<AccountAlreadyLinked>());
							try
							{
								while (createIterator.MoveNext())
								{
									yield return createIterator.Current;
								}
							}
							finally
							{
								IDisposable disposable = createIterator as IDisposable;
								if (disposable != null)
								{
									disposable.Dispose();
								}
							}
						}
						if (sessionProvider.Session[solnerex.core.settings.session.definitions.HydraSession.SignedInUserID] == null)
						{
							// Without a signed-in user ID the command ends here, and Succeeded
							// stays false.
							yield break;
						}
						WargBeamAuthenticate wargBeamAuthenticate = new WargBeamAuthenticate((DataComposition)sessionProvider.Session.Composition, null);
						MultiSignLegalDocs multiSignLegalDocs = new MultiSignLegalDocs((DataComposition)sessionProvider.Session.Composition);
						{
							// If signing the legal documents fails, the executor falls back to a
							// new WargBeamAuthenticate with a null token.
							IEnumerator legalDocsIterator = executor.Execute(multiSignLegalDocs, (ErrorInfo error) => wargBeamAuthenticate);
							try
							{
								while (legalDocsIterator.MoveNext())
								{
									yield return legalDocsIterator.Current;
								}
							}
							finally
							{
								IDisposable disposable = legalDocsIterator as IDisposable;
								if (disposable != null)
								{
									disposable.Dispose();
								}
							}
						}
						// Success is judged by whether the session holds an access token, not by
						// the results of the individual commands.
						if (sessionProvider.Session[solnerex.core.settings.session.definitions.HydraSession.AccessTokenID] != null)
						{
							Succeeded = true;
						}
					}
				}
				else if (!string.IsNullOrEmpty(sessionProvider.Session[solnerex.core.settings.session.definitions.HydraSession.LastUsedAccessToken]))
				{
					// The offline menu is only queued; Succeeded stays false, so FoyerSceneControl
					// goes no further.
					Finder.FindOrThrow<CommonPopups>().OfflineMenu.Instantiate<FlatPopup>(Finder.Find<DefaultPopupRoots>()).Queue();
				}
				else
				{
					CommandExecutor commandExecutor = new CommandExecutor();
					IFailable[] failableArray = new IFailable[] { new ShowError(ErrorLocalizationCategory.DEFAULT, "_.server.networkError.title", "_.server.networkError.subtitle", solnerex.core.ErrorInfo.NONE), new ExitApplication(true) };
					yield return commandExecutor.Execute(failableArray);
				}
			}
			else
			{
				AuthenticateDevice authenticate = new AuthenticateDevice()
				{
					AuthToken = commandLineAuth.AuthToken
				};
				yield return executor.Execute(authenticate);
				// On this path Succeeded is set as soon as the device authentication step has run.
				Succeeded = true;
			}
		}
	}
}
