using System;

// The program is one assembly, and its types are the ones reflection looks through.
[assembly: solnerex.core.data.ReflectionSerializer]

namespace solnerex.core.data
{
    /// <summary>
    /// Marks an assembly whose types are looked through by reflection (as the offline match setups
    /// are).
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ReflectionSerializerAttribute : Attribute
    {
    }
}
