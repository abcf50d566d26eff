using System;

namespace core.data.JSON
{
    /// <summary>
    /// Marks a class sent and received as {"name": class name, "value": its fields}. Callers name
    /// their one flag differently, so each name is its own optional parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class SolnerexJsonMessageAttribute : Attribute
    {
        public readonly bool IncludeOrigin;
        public readonly bool Throttled;
        public readonly bool IsBalence;

        public SolnerexJsonMessageAttribute(bool includeOrigin = false, bool throttled = false, bool isBalence = false)
        {
            this.IncludeOrigin = includeOrigin;
            this.Throttled = throttled;
            this.IsBalence = isBalence;
        }
    }
}
