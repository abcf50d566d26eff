/*
 * Maps a JSON authentication response onto fields through JsonFx name attributes. StatusCode is
 * nullable so it can represent an absent code.
 */
using cardinal.login.messages.incoming;
using JsonFx.Json;

namespace cardinal.src.login.authentication
{
    public class BeamResponse
    {
        [JsonName("access_token")]
        public string AccessToken;

        [JsonName("legal_documents")]
        public RequiredLegalDocument[] LegalDocuments;

        [JsonName("status_code")]
        public int? StatusCode;
    }
}
