using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace solnerex.core.progression
{
    /// <summary>
    /// One scenario (campaign act, chapter or mission) as a data component: its ID, the IDs of
    /// its children, its attributes and its entry and completion requirements. Reads as its
    /// attributes. Its source links it to its parent and children, and updates it in place when
    /// the server changes it, raising its Version.
    /// </summary>
    public class ScenarioComponent : VersionedDataComponent
    {
        public ScenarioComponent(ScenarioID scenarioID, ScenarioID[] children, MutableAttributes attributes, object[] entryRequirements, object[] completionRequirements)
        {
            ScenarioID = scenarioID;
            ChildIDs = children;
            this.attributes = attributes ?? new MutableAttributes();
            EntryRequirements = entryRequirements;
            CompletionRequirements = completionRequirements;
            Children = new ReadOnlyCollection<ScenarioComponent>(childList);
        }

        public ScenarioID ScenarioID { get; private set; }

        public ScenarioID[] ChildIDs { get; private set; }

        /// <summary>
        /// The entry requirements the player has yet to meet, as the server sends them.
        /// </summary>
        public object[] EntryRequirements { get; private set; }

        /// <summary>
        /// The completion requirements the player has yet to meet, as the server sends them.
        /// </summary>
        public object[] CompletionRequirements { get; private set; }

        /// <summary>
        /// Null for a root.
        /// </summary>
        public ScenarioComponent Parent { get; private set; }

        public ReadOnlyCollection<ScenarioComponent> Children { get; private set; }

        public bool HasChildren
        {
            get { return childList.Count > 0; }
        }

        /// <summary>
        /// Open to play once no entry requirement is left.
        /// </summary>
        public bool Available
        {
            get { return EntryRequirements == null || EntryRequirements.Length == 0; }
        }

        /// <summary>
        /// Done once no completion requirement is left.
        /// </summary>
        public bool Completed
        {
            get { return CompletionRequirements == null || CompletionRequirements.Length == 0; }
        }

        public MutableAttribute<T> GetAttribute<T>(AttributeDefinition<T> definition)
        {
            return attributes.GetAttribute(definition);
        }

        public SerializableScenario ToSerializableScenario()
        {
            return new SerializableScenario
            {
                ScenarioID = ScenarioID,
                Children = ChildIDs,
                Attributes = attributes,
                EntryRequirements = EntryRequirements,
                CompletionRequirements = CompletionRequirements
            };
        }

        /// <summary>
        /// Takes the server's newer data for this scenario. The attributes are written into the
        /// ones already handed out, so readers of them see the change; the children are linked
        /// again by the source.
        /// </summary>
        public void UpdateWith(SerializableScenario scenario)
        {
            ChildIDs = scenario.Children;
            if (scenario.Attributes != null)
                attributes.UpdateWith(scenario.Attributes);
            EntryRequirements = scenario.EntryRequirements;
            CompletionRequirements = scenario.CompletionRequirements;
            markDirty();
        }

        /// <summary>
        /// Makes these the scenario's children, in order, and itself their parent.
        /// </summary>
        public void SetChildren(IEnumerable<ScenarioComponent> children)
        {
            childList.Clear();
            foreach (var child in children)
            {
                child.Parent = this;
                childList.Add(child);
            }
        }

        public static implicit operator ReadOnlyAttributes(ScenarioComponent scenario)
        {
            return scenario.attributes;
        }

        private readonly MutableAttributes attributes;
        private readonly List<ScenarioComponent> childList = new List<ScenarioComponent>();
    }
}
