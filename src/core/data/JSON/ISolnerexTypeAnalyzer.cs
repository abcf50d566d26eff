using System;
using System.Collections.Generic;
using JsonFx.Model;
using JsonFx.Serialization;

namespace core.data.JSON
{
    /// <summary>
    /// Reads the types in AnalyzedTypes from tokens in its own way. Returning false leaves the
    /// tokens to the default handling of SolnerexModelAnalyzer.
    /// </summary>
    public interface ISolnerexTypeAnalyzer
    {
        IEnumerable<Type> AnalyzedTypes { get; }

        bool Analyze(SolnerexModelAnalyzer analyzer, IMorePeekableStream<Token<ModelTokenType>> tokens, Type targetType, out object result);
    }
}
