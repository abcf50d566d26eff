/*
 * A sign-in and sign-up dialog that checks its fields every frame and runs login and registration
 * as chained commands. Start begins a silent login from remembered preferences; Show waits briefly
 * for it, then either moves on to the game select menu or shows the form filled with the
 * remembered email and password. Login saves the credentials on success, loads account data and
 * navigates, and maps failure codes to error dialogs. Register creates an account, waits for the
 * user to close a confirmation, then calls Login. CurrentLoginCommand is the shared state that
 * lets Show wait on a login started elsewhere.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

using solnerex.core;
using solnerex.core.account.registration;
using solnerex.core.commands;
using solnerex.core.session;

using static TextLocalization;

using zen.src.login.commands;
using zen.src.preferences;
using solnerex.core.notifications;

using cardinal.src.data.async;
using solnerex.core.account;
using solnerex.core.data.async;

namespace zen.src.menus
{
	public class LoginForm : DialogRenderer, IInterstitial
	{
		[SerializeField]
		private InputField emailInput = null;
		[SerializeField]
		private GameObject invalidEmailIcon = null;

		[SerializeField]
		private InputField usernameInput = null;
		[SerializeField]
		private GameObject invalidUsernameIcon = null;

		[SerializeField]
		private InputField passwordInput = null;
		[SerializeField]
		private GameObject invalidPasswordIcon = null;

		[SerializeField]
		private InputField retypePasswordInput = null;
		[SerializeField]
		private GameObject mismatchedPasswordIcon = null;

		[SerializeField]
		private Text errorField = null;

		[SerializeField]
		private Button loginButton = null;

		[SerializeField]
		private Button registerButton = null;

		const string emailPattern = @".+@.+\..+";
		/// <summary>
		/// Anchored to the whole input: six or more letters, digits or underscores, so "abc123"
		/// passes while "abc12" and "abc 123" fail.
		/// </summary>
		const string passwordPattern = @"^\w{6,}$";

		const string invalidEmailError = "Error: Invalid Email";
		const string invalidUsername = "Error: Invalid Username";
		const string invalidPasswordError = "Error: Password must be at least 6 characters and contain both letters and numbers.";
		const string invalidPasswordMatch = "Error: Passwords do not match";

		[SerializeField]
		private Button forgotPasswordButton = null;

		/// <summary>
		/// Ends at once when no login has started; otherwise yields each frame until the current
		/// login command completes.
		/// </summary>
		public IEnumerator WaitForLogin()
		{
			while (CurrentLoginCommand != null && !CurrentLoginCommand.Completed)
			{
				yield return null;
			}
		}

		/// <summary>
		/// Set when Register starts and cleared on failure or by Show; while it is set,
		/// isRegisterValid is false, so the register button stays disabled.
		/// </summary>
		private bool registering = false;
		/// <summary>
		/// Used to indicate that an attempt to log in is still ongoing and thus should have its life saved
		/// </summary>
		private Command CurrentLoginCommand;

		private bool isEmailValid
		{
			get
			{
				return Regex.IsMatch( emailInput.text, emailPattern, RegexOptions.IgnoreCase );
			}
		}

		private bool isPasswordValid
		{
			get
			{
				return Regex.IsMatch( passwordInput.text, passwordPattern, RegexOptions.IgnoreCase);
			}
		}

		/// <summary>
		/// Requires a valid email, a non-empty screen name and two equal, non-empty passwords; the
		/// password pattern is not part of this check.
		/// </summary>
		private bool isRegisterValid
		{
			get
			{
				return !registering &&
						isEmailValid &&
						!string.IsNullOrEmpty( usernameInput.text ) &&
						!string.IsNullOrEmpty( passwordInput.text) &&
						!string.IsNullOrEmpty( emailInput.text ) &&
						 !string.IsNullOrEmpty( retypePasswordInput.text ) &&
						passwordInput.text == retypePasswordInput.text;
			}
		}

		/// <summary>
		/// Only checks that both fields are filled, with no format rules, so remembered credentials
		/// can always be submitted.
		/// </summary>
		private bool isLoginValid
		{
			get
			{
				return !string.IsNullOrEmpty( emailInput.text ) &&
						!string.IsNullOrEmpty( passwordInput.text );
			}
		}

		void Start()
		{
			SilentLogin();
		}

		/// <summary>
		/// Recomputes every frame and writes to a UI element only when its state differs. The error
		/// text shows one message, with email first, then mismatch, then password.
		/// </summary>
		void Update()
		{
			var invalidEmail = !CollectionUtil.IsEmpty( emailInput.text ) && !isEmailValid;
			if ( invalidEmailIcon.activeSelf != invalidEmail )
			{
				invalidEmailIcon.SetActive( invalidEmail );
			}
			var invalidMatch = !CollectionUtil.IsEmpty( retypePasswordInput.text ) && passwordInput.text != retypePasswordInput.text;
			if ( mismatchedPasswordIcon.activeSelf != invalidMatch )
			{
				mismatchedPasswordIcon.SetActive( invalidMatch );
			}

			// Shown only when both password fields are filled and equal, so a mismatch hides it:
			// typing "abc" twice shows this icon, while "abc" and "abd" show the mismatch icon.
			var invalidPassword = !CollectionUtil.IsEmpty( passwordInput.text ) &&
									!CollectionUtil.IsEmpty( retypePasswordInput.text ) &&
									!invalidMatch &&
									!isPasswordValid;
			if ( invalidPasswordIcon.activeSelf != invalidPassword )
			{
				invalidPasswordIcon.SetActive( invalidPassword );
			}

			if ( loginButton.interactable != isLoginValid )
			{
				loginButton.interactable = isLoginValid;
			}
			if ( registerButton.interactable != isRegisterValid )
			{
				registerButton.interactable = isRegisterValid;
			}
			if ( forgotPasswordButton.interactable != isEmailValid )
			{
				forgotPasswordButton.interactable = isEmailValid;
			}

			if ( invalidEmail )
			{
				errorField.text = invalidEmailError;
			}
			else if ( invalidMatch )
			{
				errorField.text = invalidPasswordMatch;
			}
			else if ( invalidPassword )
			{
				errorField.text = invalidPasswordError;
			}
			else
			{
				errorField.text = "";
			}
		}

		public override IEnumerator Show()
		{
			// Waits, under a blocking spinner and at most the given interrupt limit, for any
			// silent login started in Start before checking the session.
			yield return CommandUtil.Execute( WaitForLogin().InterruptAfter( 10 ).WithSpinner( ZenSpinner.Type.Blocking ) );
			if ( !Finder.FindOrThrow<SessionProvider>().Initialized )
			{
				yield return CommandUtil.Execute( base.Show() );
				// ToLoginForm clears the fields first, so the remembered values written next are
				// not wiped.
				ToLoginForm();
				passwordInput.text = Prefs.RememberedPassword.Get().Get() ?? "";
				emailInput.text = Prefs.RememberedUser.Get().Get() ?? "";
				registering = false;

				// RememberAutoLogin is only set by saveCredentials after a successful login, so a
				// first run never logs in here.
				if ( Prefs.RememberAutoLogin.Get() )
				{
					Login();
				}
			}
			else
			{
				ContinueOrGoto<GameSelectMenu>();
			}
		}

		public override void Hide()
		{
			base.Hide();
			emailInput.text = "";
			usernameInput.text = "";
			passwordInput.text = "";
			retypePasswordInput.text = "";
			
		}

		public void ForgotPassword()
		{
			// The forgot-password button is only interactable when the email is valid, so the
			// dialog opens with that address filled in.
			var dialog = Push<friendList.ResetPasswordDialog>();
			dialog.SetEmail( emailInput.text );
		}

		public void ToLoginForm()
		{
			emailInput.text = "";
			usernameInput.text = "";
			passwordInput.text = "";
			retypePasswordInput.text = "";

			animator.SetBool( "NewAccount", false );
		}

		/// <summary>
		/// Username and retype fields are left as they were; only email and password are cleared.
		/// </summary>
		public void ToNewAccountForm()
		{
			emailInput.text = "";
			passwordInput.text = "";

			animator.SetBool( "NewAccount", true );
		}

		public void Register()
		{
			registering = true;
			// The whole chain runs under a blocking spinner with a 30 interrupt limit. On success
			// the confirmation dialog must be closed before Login reuses the same email and
			// password fields.
			var registerPlatformAccount = new RegisterNewPlatformAccount(new RegistrationRequest( Prefs.PlatformAuthURL, "phoenix", "", emailInput.text, passwordInput.text , usernameInput.text ), CurrentLocale );
			CommandUtil.Execute( registerPlatformAccount.WithSpinner( ZenSpinner.Type.Blocking ).InterruptAfter( 30 ).ThenMaybe(WaitForConfirmation("Account created successfully!")).ThenMaybe(() => Login() ).OrElse( e =>
			{
				// Cleared on every failure so the register button can become interactable again.
				registering = false;
				switch ( e.Code )
				{
					case 303:
						Push<ErrorDialog>().WithMessage( "Thank you for registering! A validation link has been sent to your email. Please check your email and click on the validation link before logging in." );
						break;
					case 429:
						Push<ErrorDialog>().WithMessage( "Too many requests, please try again in 15 minutes." );
						break;
					case 404:
					case 503:
					case 1111001:
						Push<ErrorDialog>().WithMessage( "Could not connect to authorization server, please try again later." );
						break;
					default:
						{
							// Unless the response content matches one of the keys below, it is
							// shown to the user as received.
							var errorMessage = registerPlatformAccount.Response.ResponseContent;

							switch( registerPlatformAccount.Response.ResponseContent )
							{
								case "authError.invalidScreenName":
									errorMessage = "Your screen name must be at least 5 characters and cannot contain special characters.";
									break;
								case "authError.invalidPassword":
									errorMessage = "Your password must be at least 6 characters and contain both letters and numbers.";
									break;
								case "authError.invalidEmail":
									errorMessage = "The email address provided was invalid.";
									break;
								default:
									break;
							}
							
							Push<ErrorDialog>().WithMessage( string.Format( "Could not create account: \n {0}", errorMessage ) );
							break;
						}
				}
			} ) );
		}

		private IEnumerator WaitForConfirmation(string message)
		{	
			Push<ErrorDialog>().WithMessage( message );
			
			// Polls each frame, so the next step of the chain starts only after the user closes
			// the dialog.
			while ( IsOpen<ErrorDialog>() )
			{
				yield return null;
			}
		}

		public void PlayOffline()
		{
			Login();
		}

		public void Login()
		{
			// Stored so WaitForLogin can wait on it. Credentials are saved only after ZenLogin
			// succeeds, and the interrupt limit covers the whole chain, error handling included,
			// under one blocking spinner.
			CurrentLoginCommand =
					(new ZenLogin(emailInput.text, passwordInput.text)
					.ThenMaybe( login => saveCredentials( login ) )
					.ThenMaybe( () => Debug.Log( "Saving credentials" ) )
					.ThenMaybe( new LoadAsyncDataWithLogging( 5, Finder.FindOrThrow<Notifications>(), Finder.FindOrThrow<AccountProvider>() ) )
					.ThenMaybe( () => Debug.Log( "LoadAsyncWithLogging" ) )
					.ThenMaybe( () =>
					{
						ContinueOrGoto<GameSelectMenu>();
					} )
					.ThenMaybe( () => Debug.Log( "toGameSelectMenu" ) )
					.OrElse( e =>
					{
						switch ( e.Code )
						{
							case 403:
								Push<ErrorDialog>().WithMessage( "Invalid username or password" );
								break;
							case 404:
							case 503:
							case 1111001:
								Push<ErrorDialog>().WithMessage( "Could not connect to authorization server, please try again later." );
								break;
							case 1210000:
								Push<UpgradeDialog>();
								break;
							case 1010000:
								Push<ErrorDialog>().WithMessage( "Could not connect to gateway." );
								break;
							case 1010010:
								Push<ErrorDialog>().WithMessage( "Could not connect from this IP." );
								break;
							case 1010020:
							case 1010030:
								Push<ErrorDialog>().WithMessage( "Could not connect, server is in maintenance." );
								break;
							case 1010040:
								Push<ErrorDialog>().WithMessage( "Could not connect, servers are full at this time." );
								break;
							default:
								// Any other code is logged, with the exception message when one
								// exists, and the user sees a generic failure dialog.
								if ( e.Exception != null )
								{
									Debug.LogError( "Got unexpected login failure: " + e.Code + ", " + e.Exception.Message );
								}
								else
								{
									Debug.LogError( "Got unexpected login failure: " + e.Code );
								}
								Push<ErrorDialog>().WithMessage( "Could not log in at this time." );
								break;
						}
					} )
					.InterruptAfter( 10 ) )
					.WithSpinner( ZenSpinner.Type.Blocking )
					.AsCommand();

			CommandUtil.Execute( CurrentLoginCommand );
		}

		public void SilentLogin()
		{
			// Attempting to log in silently
			if ( Prefs.RememberAutoLogin.Get() && !Finder.FindOrThrow<SessionProvider>().Initialized )
			{
				// Runs only when auto-login was remembered and no session exists yet. It neither
				// saves credentials nor navigates; Show takes over after waiting on it.
				var username = Prefs.RememberedUser.Get();
				var password = Prefs.RememberedPassword.Get();

				CurrentLoginCommand = new ZenLogin( username, password)
					.ThenMaybe( new LoadAsyncDataWithLogging(5, Finder.FindOrThrow<Notifications>(), Finder.FindOrThrow<AccountProvider>()) )
					.AsCommand();

				// A non-blocking spinner keeps the form usable while this login runs.
				CommandUtil.Execute( CurrentLoginCommand.InterruptAfter( 10 ).WithSpinner( ZenSpinner.Type.NonBlocking ) );
			}
		}

		public void Back()
		{
			GoBack();
		}

		void saveCredentials( ZenLogin login )
		{
			// Turning this on makes the next Start try SilentLogin, and lets Show log in
			// automatically.
			Prefs.RememberAutoLogin.Set( true );
			Prefs.RememberedPassword.Set( passwordInput.text );
			Prefs.RememberedUser.Set( emailInput.text );
			Prefs.RememberedScreenname.Set( login.Screenname );
			Prefs.RememberedScreennameID.Set( login.ScreennameID );
		}
	}
}
