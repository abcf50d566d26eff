using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.draft.messages.incoming {

    /// <summary>
    /// Message when a draft has ended and its rewards are settled.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class DraftEnded : NetworkMessageEvent {

        [JsonName("instanceID")]
        public DraftEntryID InstanceID;
    }
}
