/*
 * Outgoing registration payload serialized to JSON under the camelCase keys in its attributes. It
 * carries the credentials, including the password and its confirmation, plus names, a security
 * question and answer, a country code, a COPPA compliance flag, an offers opt-in, the device ID,
 * the language, and the IDs of the legal documents agreed to.
 */
using core.data.JSON;
using JsonFx.Json;

namespace cardinal.src.account.messages.outgoing
{
    [SolnerexJsonMessage(false)]
    public class InAppRegistration
    {
        [JsonName("username")]
        public string Username;
        
		[JsonName("email")]
		public string Email;

		[JsonName("password")]
		public string Password;

		[JsonName("passwordConfirmation")]
		public string PasswordConfirmation;

		[JsonName("firstName")]
		public string FirstName;

		[JsonName("lastName")]
		public string LastName;

		[JsonName("securityQuestion")]
		public string SecurityQuestion;

		[JsonName("securityQuestionAnswer")]
		public string SecurityQuestionAnswer;

		[JsonName("countryCode")]
		public string CountryCode;

		[JsonName("isCoppaCompliant")]
		public bool IsCoppaCompliant;

		[JsonName("optInOffers")]
		public bool OptInOffers;

        [JsonName("deviceID")]
        public string DeviceID;
        
		[JsonName("language")]
		public string Language;
        
        [JsonName("legalDocIdsAgreedTo")]
        public string[] LegalDocIdsAgreedTo;
    }
}
