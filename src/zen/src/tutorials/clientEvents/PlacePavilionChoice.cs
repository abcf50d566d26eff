using solnerex.core.eventTriggers.clientEvents;
using JsonFx.Json;

namespace zen.src.tutorials.clientEvents
{
    /// <summary>
    /// A pavilion choice about to be made (0 builds, 1 skips); a null choice matches any
    /// PlacePavilionTrigger.
    /// </summary>
    public class PlacePavilionChoice : ClientEvent
    {
        [JsonName("choice")]
        public readonly int? Choice;

        public PlacePavilionChoice(int? choice)
        {
            Choice = choice;
        }
    }
}
