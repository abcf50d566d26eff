using solnerex.core.attributes;
using hydra.attributes;

namespace hydra.match.data
{
    /// <summary>
    /// Whether an entity is in play, as the server's InPlay attribute says; null when never set.
    /// </summary>
    public class InPlayData : AttributeComponent<bool?>, IVersionedModel
    {
        public InPlayData(ReadOnlyAttributes attributes) : base(attributes.GetAttribute<bool?>(HydraAttributes.InPlay)) { }
    }
}
