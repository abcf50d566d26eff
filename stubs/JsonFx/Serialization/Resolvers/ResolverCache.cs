// Stand-in replacing the JsonFx library's ResolverCache: the member maps of each type, found once.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace JsonFx.Serialization.Resolvers
{
    public class ResolverCache
    {
        private const BindingFlags MemberFlags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly IResolverStrategy Strategy;
        private readonly Dictionary<Type, IDictionary<string, MemberMap>> maps = new Dictionary<Type, IDictionary<string, MemberMap>>();

        public ResolverCache(IResolverStrategy strategy)
        {
            this.Strategy = strategy;
        }

        // Fields and properties of the type and its base types, keyed by JSON name; null for no type.
        public IDictionary<string, MemberMap> LoadMaps(Type type)
        {
            if (type == null)
                return null;
            lock (this.maps)
            {
                IDictionary<string, MemberMap> typeMaps;
                if (this.maps.TryGetValue(type, out typeMaps))
                    return typeMaps;
                typeMaps = new Dictionary<string, MemberMap>();
                for (Type t = type; t != null; t = t.BaseType)
                {
                    foreach (MemberInfo member in t.GetMembers(MemberFlags))
                    {
                        if (!(member is FieldInfo) && !(member is PropertyInfo))
                            continue;
                        string name = this.Strategy.GetName(member);
                        if (name != null && !typeMaps.ContainsKey(name))
                            typeMaps[name] = new MemberMap(member, name);
                    }
                }
                this.maps[type] = typeMaps;
                return typeMaps;
            }
        }
    }
}
