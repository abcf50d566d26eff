/*
 * Incoming network message that carries the list of legal documents the server requires, read from
 * the legalDocs JSON key.
 */
using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;

namespace cardinal.login.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class RequiredLegalDocs : NetworkMessageEvent
    {
        [JsonName("legalDocs")]
        public List<RequiredLegalDocument> LegalDocs;
    }
}
