using System;

namespace core.data.JSON
{
    /// <summary>
    /// Tokens that SolnerexModelAnalyzer cannot read as the type asked for.
    /// </summary>
    public class SolnerexModelAnalysisException : Exception
    {
        public readonly Type Type;

        public SolnerexModelAnalysisException(Type type, string message)
            : base(String.Format("{0}: {1}", type, message))
        {
            this.Type = type;
        }
    }
}
