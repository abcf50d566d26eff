using core.data.JSON;
using JsonFx.Json;

namespace cardinal.src.login.messages.outgoing
{
    /// <summary>
    /// <para>Outgoing request to send the account's verification e-mail again.</para>
    /// Responded to with <see cref="cardinal.src.login.messages.incoming.IsEmailInUse"/>
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class ResendEmailVerification
    {
        /// <summary>
        /// The name of the account whose address is to be verified.
        /// </summary>
        [JsonName("username")]
        public string username;
    }
}
