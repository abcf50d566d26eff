using System;
using System.Collections.Generic;

namespace cardinal.src.glossary
{
    /// <summary>
    /// Orders glossary terms by their displayed (localized) title, culture-aware.
    /// </summary>
    class CompareGlossaryTermDataByTitle : IComparer<GlossaryTermData>
    {
        public int Compare(GlossaryTermData a, GlossaryTermData b)
        {
            return string.Compare((string)a.title, (string)b.title, StringComparison.CurrentCulture);
        }
    }
}
