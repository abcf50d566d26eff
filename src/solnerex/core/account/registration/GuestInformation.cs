/*
 * JSON body for guest registration: the device ID, the chosen credentials nested under "data", and
 * a token taken from the session.
 */
using JsonFx.Json;

namespace solnerex.core.account.registration{

    /// <summary>
    /// Guest information class.
    /// </summary>
	public class GuestInformation{

        /// <summary>
        /// Accoun response attributes.
        /// </summary>
		public class AccountData{
			[JsonName("username")]
			public string Username;
			[JsonName("password")]
			public string Password;
			[JsonName("ScreenName")]
			public string ScreenName;
		}
		
		[JsonName("uniqueID")]
		public string UniqueID;

		[JsonName("data")]
		public AccountData Data;
		
		/// <summary>
		/// Typed as object so the session's supplementary info is passed on in whatever shape it
		/// arrived.
		/// </summary>
		[JsonName("token")]
		public object GuestAccountToken;
	}
}
