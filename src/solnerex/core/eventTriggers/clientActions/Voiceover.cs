/*
 * Client action naming a voiceover file as a string under "voFile", with a flag under "blocking";
 * both are readonly.
 */
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    public class Voiceover : ClientAction
    {
        [JsonName("voFile")]
        public readonly string VOFile;

        [JsonName("blocking")]
        public readonly bool Blocking;

        public Voiceover(string voFile, bool blocking)
        {
            VOFile = voFile;
            Blocking = blocking;
        }
    }
}
