using JsonFx.Json;

namespace solnerex.core.account.registration{

    /// <summary>
    /// The platform's answer to a guest account registration.
    /// </summary>
    public class GuestAccountInfo{

        [JsonName("username")]
        public string Username;

        [JsonName("token")]
        public string Token;
    }
}
