using System;

namespace core.data.JSON.Analyzers
{
    /// <summary>
    /// Marks an ISolnerexTypeAnalyzer to be registered with SolnerexModelAnalyzer at start.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class SolnerexTypeAnalyzerAttribute : Attribute
    {
    }
}
