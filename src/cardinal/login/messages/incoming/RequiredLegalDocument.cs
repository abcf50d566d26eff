using JsonFx.Json;

namespace cardinal.login.messages.incoming
{
    /// <summary>
    /// One legal document the player must sign, as listed in RequiredLegalDocs; the field names
    /// are the wire names.
    /// </summary>
    public class RequiredLegalDocument
    {
        public const string EULA = "EULA";
        public const string BETA = "BETA";

        /// <summary>
        /// The id of this version of the document, sent back when it is signed.
        /// </summary>
        [JsonName("id")]
        public int id;
        [JsonName("docType")]
        public string docType;
        [JsonName("fullName")]
        public string fullName;
        [JsonName("url")]
        public string url;
    }
}
