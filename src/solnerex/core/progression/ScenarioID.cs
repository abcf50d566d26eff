using System;
using core.data.JSON;

namespace solnerex.core.progression
{
    /// <summary>
    /// Typed ID for scenarios (campaign acts, chapters and missions), serialized like a string.
    /// </summary>
    [Serializable, SerializedLike(typeof(string))]
    public class ScenarioID : solnerex.core.ids.TypedID<ScenarioID>
    {
        public ScenarioID(string id) : base(id) { }
        public ScenarioID(Guid id) : base(id) { }
    }
}
