using core.data.JSON;
using JsonFx.Json;
using solnerex.core.draft.serialization;

namespace solnerex.core.draft.messages.incoming
{
    /// <summary>
    /// Message when one draft's state has changed, after a pick or a selection.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class DraftStateUpdated : NetworkMessageEvent
    {
        [JsonName("instanceID")]
        public DraftEntryID InstanceID;

        [JsonName("state")]
        public DraftUserState State;
    }
}
