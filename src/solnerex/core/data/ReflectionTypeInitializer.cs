using System;
using System.Linq;
using core.data.JSON;
using core.data.JSON.Analyzers;
using solnerex.core.data.JSON;

namespace solnerex.core.data
{
    /// <summary>
    /// Fills the JSON registries from the attributed types of this assembly. Runs first at start;
    /// later calls do nothing.
    /// </summary>
    public static class ReflectionTypeInitializer
    {
        private static bool initialized;
        private static readonly object initLock = new object();

        public static void Initialize()
        {
            // Callers on other threads wait until the registration is complete.
            lock (initLock)
            {
                if (initialized)
                    return;
                initialized = true;
                Type[] types = typeof(ReflectionTypeInitializer).Assembly.GetTypes();
                SolnerexModelAnalyzer.RegisterJSONMessages(types.Where(t => !t.IsAbstract &&
                    (TypeHelper.HasAttribute(t, typeof(SolnerexJsonMessageAttribute)) || TypeHelper.HasAttribute(t, typeof(SolnerexJsonEffectAttribute)))));
                SolnerexModelAnalyzer.RegisterTypeHintedClasses(types.Where(t => !t.IsAbstract && TypeHelper.HasAttribute(t, typeof(TypeHintingAttribute))));
                SolnerexModelAnalyzer.RegisterTypeAnalyzers(types.Where(t => TypeHelper.HasAttribute(t, typeof(SolnerexTypeAnalyzerAttribute))));
                SolnerexModelWalker.RegisterTypeTokenizers(types.Where(t => !t.IsAbstract && typeof(ISolnerexTypeTokenizer).IsAssignableFrom(t)));
            }
        }
    }
}
