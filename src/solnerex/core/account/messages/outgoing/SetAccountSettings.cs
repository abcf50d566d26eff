using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.account.messages.outgoing {

    /// <summary>
    /// Message that changes the settings of the account.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class SetAccountSettings : NetworkMessageEvent {

        [JsonName("settings")]
        public Dictionary<int, int> Settings;

        /// <summary>
        /// The dictionary is stored by reference, so changes made before sending still reach the
        /// message.
        /// </summary>
        public SetAccountSettings(Dictionary<int, int> settings) {
            Settings = settings;
        }
    }
}
