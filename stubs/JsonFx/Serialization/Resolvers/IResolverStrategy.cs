// Stand-in replacing the JsonFx library's IResolverStrategy: which members are read and written, and under what name.
using System.Reflection;

namespace JsonFx.Serialization.Resolvers
{
    public interface IResolverStrategy
    {
        // The member's name in JSON, or null to leave the member out.
        string GetName(MemberInfo member);
    }
}
