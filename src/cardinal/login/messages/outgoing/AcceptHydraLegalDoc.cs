/*
 * Outgoing network message that tells the server a document version was accepted. It serializes
 * docVersionID and deviceID, both fixed at construction.
 */
using core.data.JSON;
using JsonFx.Json;

namespace cardinal.login.messages.outgoing
{
    [SolnerexJsonMessage(false)]
    public class AcceptHydraLegalDoc : NetworkMessageEvent
    {
        [JsonName("docVersionID")]
        public readonly int DocVersionID;
        [JsonName("deviceID")]
        public readonly string DeviceID;

        public AcceptHydraLegalDoc(int docVersionID, string deviceID)
        {
            DocVersionID = docVersionID;
            DeviceID = deviceID;
        }
    }
}
