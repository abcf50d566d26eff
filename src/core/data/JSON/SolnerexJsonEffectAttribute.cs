using System;

namespace core.data.JSON
{
    /// <summary>
    /// Marks a class received as one flat object whose "name" field is its class name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class SolnerexJsonEffectAttribute : Attribute
    {
    }
}
