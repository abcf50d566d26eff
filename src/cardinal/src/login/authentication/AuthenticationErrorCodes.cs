/*
 * Numeric error codes for login and authentication, and helpers that turn an HTTP status, a server
 * error or a failure reason into a single code. Prefix helpers add a status to a base value, which
 * keeps codes from different sources in separate numeric ranges. The failure and server-error
 * helpers map known reason IDs to fixed codes and send everything else to an unspecific code for
 * that path.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.util;

namespace cardinal.src.login.authentication
{
	public static class AuthenticationErrorCodes
	{
		public const int COMMAND_LINE_AUTH_MISSING = 1400000;
		public const int COMMAND_LINE_AUTH_INVALID = 1400001;

		public const int START_AUTHENTICATION_UNEXPECTED_RESPONSE = 1400010;

		public const int START_AUTHENTICATION_EXCEPTION = 1400010;

		public const int HYDRA_AUTH_TOKEN_UNEXPECTED_RESPONSE = 1400020;

		public const int HYDRA_AUTH_DEVICE_UNEXPECTED_RESPONSE = 1400050;
		public const int HYDRA_AUTH_STEAM_UNEXPECTED_RESPONSE = 1400120;
		public const int AUTH_STEAM_WUP_UNEXPECTED_RESPONSE = 1400130;

		public const int BEAM_AUTH_NO_RESPONSE = 1400030;
		public const int WARG_AUTH_NO_RESPONSE = 1400031;
		public const int BEAM_AUTH_BAD_CREDENTIALS = 1499999;

		/// <summary>
		/// Get_HYDRA_AUTH_SERVER_ERROR adds 0, or HYDRA_AUTHENTICATE_FAIL_SUFFIX (1), to this base.
		/// </summary>
		public const int HYDRA_AUTH_SERVER_ERROR_PREFIX = 1410000;
		public const int HYDRA_AUTHENTICATE_FAIL_SUFFIX = 1;
		public const int AUTH_STEAM_WUP_NO_RESPONSE = 1400131;
		public const int AUTH_STEAM_WUP_BAD_CREDENTIALS = 1400132;
		public const int AUTH_STEAM_WUP_FAILED_UNSPECIFIC = 1400300;
		public const int AUTH_STEAM_WUP_SERVER_ERROR_UNSPECIFIC = 1400400;
		public const int BEAM_LEGAL_DOC_SIGN_NO_RESPONSE = 1400040;
		
		/// <summary>
		/// Get_BEAM_AUTH_HTTP_ERROR adds the HTTP status, so a 404 gives 1500404.
		/// </summary>
		public const int BEAM_AUTH_HTTP_ERROR_PREFIX = 1500000;
		
		public const int BEAM_LEGAL_DOC_SIGN_ERROR_PREFIX = 1600000;

		public const int BEAM_AUTH_FAILED_VERIFY_EMAIL = 1400040;
		public const int BEAM_AUTH_FAILED_BETA_ACCESS = 1400090;
        public const int BEAM_AUTH_FAILED_SUSPENDED = 1400060;
		public const int BEAM_AUTH_FAILED_DEACTIVATED = 1400070;
		public const int CREATE_ACCOUNT_UNEXPECTED_RESPONSE = 1400080;
		public const int BEAM_AUTH_FAILED_UNSPECIFIC = 1400100;
		public const int BEAM_AUTH_BEAM_NOT_SUPPOTED = 1400110;
		
		
		public const int ANON_AUTH_NO_RESPONSE = 4300010;
		public const int ANON_AUTH_UNEXPECTED_RESPONSE = 4300020;
		public const int ANON_AUTH_FAILED_UNSPECIFIC = 4300100;
		public const int ANON_AUTH_ERROR_UNSPECIFIC = 4300200;
		
		/// <summary>
		/// These private prefixes are reachable only through the Get_* helpers below.
		/// </summary>
		private const int ANON_AUTH_FAILED_HTTP_PREFIX = 4400000;
		private const int HYDRA_AUTH_STEAM_BEAM_ERROR_PREFIX = 4500000;
		private const int HYDRA_AUTH_STEAM_WUP_BEAM_ERROR_PREFIX = 4600000;
		/// <summary>
		/// Equals HYDRA_AUTH_STEAM_WUP_BEAM_ERROR_PREFIX plus 409, the value
		/// Get_AUTH_STEAM_WUP_BEAM_ERROR returns for an HTTP 409 Conflict.
		/// </summary>
		public const int HYDRA_AUTH_STEAM_WUP_BEAM_ERROR_CONFLICT = 4600409;

		/// <summary>
		/// Uses the status read from the finished request; the int overload below does the same for
		/// a status already in hand.
		/// </summary>
		public static int Get_BEAM_AUTH_HTTP_ERROR(WWW www)
		{
			return BEAM_AUTH_HTTP_ERROR_PREFIX + www.GetStatusCode();
		}

		public static int Get_BEAM_AUTH_HTTP_ERROR(int code)
		{
			return BEAM_AUTH_HTTP_ERROR_PREFIX + code;
		}

		public static int Get_BEAM_LEGAL_DOC_SIGN_ERROR(WWW www)
		{
			// A request that downloaded zero bytes counts as no response. Otherwise the status is
			// added to the prefix, so a 403 gives 1600403.
			return www.bytesDownloaded == 0
				? BEAM_LEGAL_DOC_SIGN_NO_RESPONSE
				: BEAM_LEGAL_DOC_SIGN_ERROR_PREFIX + www.GetStatusCode();
		}

		public static int Get_HYDRA_AUTH_SERVER_ERROR(AuthenticationError error)
		{
			int code = 0;
			// Only "login.cannotAuthenticate" gets suffix 1, giving 1410001; any other reason ID
			// gives 1410000.
			switch (error.Reason.ID)
			{
				case "login.cannotAuthenticate":
					code = 1;
					break;
			}

			return HYDRA_AUTH_SERVER_ERROR_PREFIX + code;
		}

		public static int Get_BEAM_AUTH_FAILED(AuthenticationFailed error)
		{
			// Matches exact reason strings, including two full English sentences for suspension
			// and deactivation. Any other text, even with different spacing or wording, falls to
			// BEAM_AUTH_FAILED_UNSPECIFIC.
			switch (error.Reason.ID) {
			case "Error.Email.Unverified":
				return BEAM_AUTH_FAILED_VERIFY_EMAIL;
			case "Error.Accounts.BetaAccessRequired":
				return BEAM_AUTH_FAILED_BETA_ACCESS;
			case "This account is suspended. Please contact Customer Support for more information.":
				return BEAM_AUTH_FAILED_SUSPENDED;
			case "This account has been deactivated.  Please contact Customer Support for more information.":
				return BEAM_AUTH_FAILED_DEACTIVATED;
			default:
				return BEAM_AUTH_FAILED_UNSPECIFIC;
			}
		}

		/// <summary>
		/// This and the following failure and server-error helpers ignore their argument and return
		/// the fixed unspecific code for their path.
		/// </summary>
		public static int Get_ANON_AUTH_FAILED(AuthenticationFailed error)
		{
			return ANON_AUTH_FAILED_UNSPECIFIC;
		}
		public static int Get_AUTH_STEAM_WUP_FAILED(AuthenticationFailed error)
		{
			return AUTH_STEAM_WUP_FAILED_UNSPECIFIC;
		}

		public static int Get_ANON_AUTH_SERVER_ERROR(AuthenticationError error)
		{
			return ANON_AUTH_ERROR_UNSPECIFIC;
		}

		public static int Get_AUTH_STEAM_WUP_SERVER_ERROR(AuthenticationError error)
		{
			return AUTH_STEAM_WUP_SERVER_ERROR_UNSPECIFIC;
		}

		/// <summary>
		/// Example: an HTTP 500 gives 4400500 here, 4500500 from the Steam helper and 4600500 from
		/// the Steam WUP helper.
		/// </summary>
		public static int Get_ANON_AUTH_HTTP_ERROR(int httpError)
		{
			return ANON_AUTH_FAILED_HTTP_PREFIX + httpError;
		}
		public static int Get_AUTH_STEAM_BEAM_ERROR(int httpError)
		{
			return HYDRA_AUTH_STEAM_BEAM_ERROR_PREFIX + httpError;
		}
		public static int Get_AUTH_STEAM_WUP_BEAM_ERROR(int httpError)
		{
			return HYDRA_AUTH_STEAM_WUP_BEAM_ERROR_PREFIX + httpError;
		}

	}
}
