using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.draft.messages.incoming
{
    /// <summary>
    /// Message when the server refused a draft request, with the error's key.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class DraftError : NetworkMessageEvent
    {
        [JsonName("instanceID")]
        public DraftEntryID InstanceID;

        [JsonName("error")]
        public string Error;
    }
}
