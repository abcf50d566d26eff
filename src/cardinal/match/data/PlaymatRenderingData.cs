/*
 * Exposes a playmat flavor string read live from an attribute, and forwards that attribute's
 * version so observers can tell when the flavor changed.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.match.data
{
    public class PlaymatRenderingData : DataComponent, IVersionedModel
    {
        private readonly IAttribute<string> flavor;

        public PlaymatRenderingData(IAttribute<string> flavor)
        {
            this.flavor = flavor;
        }

        public string Flavor 
        {
            get{ return flavor.Value; }
        }
        
        public ulong Version
        {
            get { return flavor.Version; }
        }
    }
}
