using System.Collections.Generic;

namespace solnerex.core.progression
{
    /// <summary>
    /// Where Scenarios gets its scenarios from. Version changes whenever the set or the tree does.
    /// </summary>
    public interface IScenariosSource : IVersionedModel
    {
        bool Initialized { get; }

        ReadOnlyDictionary<ScenarioID, ScenarioComponent> All { get; }

        IList<ScenarioComponent> Roots { get; }

        void Request();
    }
}
