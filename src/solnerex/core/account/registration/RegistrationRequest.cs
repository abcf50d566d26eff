/*
 * Read-only bundle of what the registration commands need: the base URL and client segment of the
 * endpoint path, plus the credentials and names sent.
 */
namespace solnerex.core.account.registration{

    /// <summary>
    /// Detaisl of a platform registration request.
    /// </summary>
    public class RegistrationRequest{

        public readonly string PlatformUrl;
        public readonly string Client;
        public readonly string Username;
        public readonly string Fullname;
        public readonly string Password;
        public readonly string ScreenName;

        /// <summary>
        /// Takes fullname before username, unlike the field order.
        /// </summary>
        public RegistrationRequest(string platformUrl, string client, string fullname, string username,
                                   string password, string screenName){
            PlatformUrl = platformUrl;
            Client = client;
            Username = username;
            Fullname = fullname;
            Password = password;
            ScreenName = screenName;
        }
    }
}
