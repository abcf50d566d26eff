// Stand-in replacing the JsonFx library's DataReaderSettings: what a reader needs to build objects.
using System.Collections.Generic;
using JsonFx.Serialization.Resolvers;

namespace JsonFx.Serialization
{
    public class DataReaderSettings
    {
        public readonly ResolverCache Resolver;
        public bool AllowNullValueTypes = true;
        // Filters on the read values; the program adds none.
        public readonly List<object> Filters = new List<object>();

        public DataReaderSettings(IResolverStrategy strategy)
        {
            this.Resolver = new ResolverCache(strategy);
        }
    }
}
