using core.data.JSON;
using JsonFx.Json;
using solnerex.core.attributes;

namespace solnerex.core.progression
{
    /// <summary>
    /// Scenario data as sent by the server: its ID, the IDs of its child scenarios, its attributes
    /// and the requirements to enter and to complete it.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class SerializableScenario
    {
        [JsonName("scenarioID")]
        public ScenarioID ScenarioID;

        [JsonName("children")]
        public ScenarioID[] Children;

        [JsonName("attributes")]
        public MutableAttributes Attributes;

        [JsonName("entryRequirements")]
        public object[] EntryRequirements;

        [JsonName("completionRequirements")]
        public object[] CompletionRequirements;
    }
}
