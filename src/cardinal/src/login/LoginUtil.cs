/*
 * Static login policy queries: whether the process was started through the TALDENO launcher,
 * whether the platform supports that launcher, fixed answers for the other login modes, and a
 * mapping from authentication error codes to localization keys.
 */
using solnerex.core;

namespace cardinal.src.login
{
	public static class LoginUtil
	{
		public static bool LaunchedThroughTALDENOLauncher ()
		{
			CommandLineArgs args;
			// True only when a CommandLineArgs instance is found and it reports a command line
			// token.
			return Finder.TryFind (out args) && args.CommandLineContainsToken;
		}

		public static bool TALDENOLauncherSupported ()
		{
			switch (UnityEngine.Application.platform)
			{
			case UnityEngine.RuntimePlatform.WindowsPlayer:
				return true;
			default:
				return false;
			}
		}

		public static bool RequireSteamForLogin ()
		{
			return false;
		}

		public static bool RequireTALDENOLauncherForLogin ()
		{
			// Only the Windows player supports the launcher, so on every other platform, including
			// the editor, the launcher is not required.
			if (!TALDENOLauncherSupported ())
			{
				return false;
			}

			return true;
		}

		public static bool UseInternalLogin
		{
			get
			{
				return false;
			}
		}

		public static bool IsAnonForced
		{
			get
			{
				return false;
			}
		}

		public static string AuthErrorToMessage(ErrorInfo error)
		{
			switch (error.Code)
			{
				case 1400132:
				case 1499999:
					return "Error.Accounts.InvalidLoginOrPassword";

				case 1400040:
					return "login.authenticationError.message.verifyEmail";

				case 1400090:
					return "login.authenticationError.message.betaAccess";

				case 1400060:
					return "login.authenticationError.message.suspended";

				case 1400070:
					return "login.authenticationError.message.deactivated";

				case 1400001:
					return "login.commandLineTokenInvalid";

				case 4600409:
					return "login.authenticationError.message.steam.conflict";

				// Any code not listed here falls back to the unspecific message key.
				default:
					return "login.authenticationError.message.unspecific";
			}
		}


		public static void ForceInternalLogin (bool force = true)
		{
		}
		
		public static void ForceAnon (bool force = true)
		{
		}
	}
}
