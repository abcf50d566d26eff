// Stand-in replacing the JsonFx library's MemberMap: one field or property with its JSON name.
using System;
using System.Reflection;

namespace JsonFx.Serialization.Resolvers
{
    public class MemberMap
    {
        public readonly string Name;
        public readonly Type Type;
        public readonly MemberInfo MemberInfo;

        public MemberMap(MemberInfo member, string name)
        {
            this.Name = name;
            this.MemberInfo = member;
            this.Type = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
        }

        public object GetValue(object instance)
        {
            FieldInfo field = this.MemberInfo as FieldInfo;
            return field != null ? field.GetValue(instance) : ((PropertyInfo)this.MemberInfo).GetValue(instance);
        }

        public void SetValue(object instance, object value)
        {
            FieldInfo field = this.MemberInfo as FieldInfo;
            if (field != null)
                field.SetValue(instance, value);
            else if (((PropertyInfo)this.MemberInfo).CanWrite)
                ((PropertyInfo)this.MemberInfo).SetValue(instance, value);
        }
    }
}
