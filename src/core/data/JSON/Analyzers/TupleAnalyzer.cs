using System;
using System.Collections.Generic;
using JsonFx.Model;
using JsonFx.Serialization;

namespace core.data.JSON.Analyzers
{
    /// <summary>
    /// Reads a pair as a two-item array, each item as its own type: a Tuple has no setters for the
    /// default object handling to fill.
    /// </summary>
    [SolnerexTypeAnalyzer]
    public sealed class TupleAnalyzer : ISolnerexTypeAnalyzer
    {
        public IEnumerable<Type> AnalyzedTypes { get { return new[] { typeof(Tuple<,>) }; } }

        public bool Analyze(SolnerexModelAnalyzer analyzer, IMorePeekableStream<Token<ModelTokenType>> tokens, Type targetType, out object result)
        {
            result = null;
            if (tokens.Peek().TokenType != ModelTokenType.ArrayBegin)
            {
                return false;
            }
            tokens.Pop();
            Type[] types = targetType.GetGenericArguments();
            object item1 = analyzer.ConsumeValue(tokens, types[0]);
            object item2 = analyzer.ConsumeValue(tokens, types[1]);
            tokens.Pop();
            result = Activator.CreateInstance(targetType, item1, item2);
            return true;
        }
    }
}
