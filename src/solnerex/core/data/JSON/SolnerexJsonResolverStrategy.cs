using System;
using System.Reflection;
using JsonFx.Json;
using JsonFx.Serialization.Resolvers;

namespace solnerex.core.data.JSON
{
    /// <summary>
    /// Only fields and properties marked [JsonName], public or not, are read and written, under
    /// that name.
    /// </summary>
    public class SolnerexJsonResolverStrategy : IResolverStrategy
    {
        public string GetName(MemberInfo member)
        {
            var jsonName = (JsonNameAttribute)Attribute.GetCustomAttribute(member, typeof(JsonNameAttribute), true);
            return jsonName == null ? null : jsonName.Name;
        }
    }
}
