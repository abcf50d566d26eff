using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace solnerex.core.progression
{
    /// <summary>
    /// One scenario (campaign act, chapter or mission) as a data component: its ID, the IDs of
    /// its children, its attributes and its entry and completion requirements. Reads as its
    /// attributes.
    /// </summary>
    public class ScenarioComponent : DataComponent
    {
        public ScenarioComponent(ScenarioID scenarioID, ScenarioID[] children, MutableAttributes attributes, object[] entryRequirements, object[] completionRequirements)
        {
            ScenarioID = scenarioID;
            ChildIDs = children;
            this.attributes = attributes ?? new MutableAttributes();
            EntryRequirements = entryRequirements;
            CompletionRequirements = completionRequirements;
        }

        public ScenarioID ScenarioID { get; private set; }

        public ScenarioID[] ChildIDs { get; private set; }

        public object[] EntryRequirements { get; private set; }

        public object[] CompletionRequirements { get; private set; }

        public MutableAttribute<T> GetAttribute<T>(AttributeDefinition<T> definition)
        {
            return attributes.GetAttribute(definition);
        }

        public static implicit operator ReadOnlyAttributes(ScenarioComponent scenario)
        {
            return scenario.attributes;
        }

        private readonly MutableAttributes attributes;
    }
}
