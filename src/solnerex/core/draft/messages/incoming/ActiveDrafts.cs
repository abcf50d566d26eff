using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.draft.serialization;

namespace solnerex.core.draft.messages.incoming
{
    /// <summary>
    /// The server's answer to GetActiveDrafts: every draft the account is in, by entry.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class ActiveDrafts : NetworkMessageEvent
    {
        [JsonName("states")]
        public Dictionary<DraftEntryID, DraftUserState> States;
    }
}
