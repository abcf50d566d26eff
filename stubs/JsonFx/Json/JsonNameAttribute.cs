// Stand-in replacing the JsonFx library's JsonNameAttribute: the name a member is read and written under.
using System;

namespace JsonFx.Json
{
    public class JsonNameAttribute : Attribute
    {
        public readonly string Name;

        public JsonNameAttribute(string name)
        {
            this.Name = name;
        }
    }
}
