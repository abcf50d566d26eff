// Stand-in replacing the JsonFx library's DataWriterSettings: what a writer needs to write objects.
using JsonFx.Serialization.Resolvers;

namespace JsonFx.Serialization
{
    public class DataWriterSettings
    {
        public readonly ResolverCache Resolver;
        public bool PrettyPrint;

        public DataWriterSettings(IResolverStrategy strategy)
        {
            this.Resolver = new ResolverCache(strategy);
        }
    }
}
