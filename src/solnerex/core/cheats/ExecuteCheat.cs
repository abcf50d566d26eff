using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.cheats
{
    /// <summary>
    /// Asks the server to run one of its own cheats by name, with its arguments by name.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class ExecuteCheat : NetworkMessageEvent
    {
        [JsonName("cheat")]
        public readonly string Cheat;

        [JsonName("arguments")]
        public readonly Dictionary<string, string> Arguments;

        public ExecuteCheat(string cheat, Dictionary<string, string> arguments)
        {
            Cheat = cheat;
            Arguments = arguments;
        }
    }
}
