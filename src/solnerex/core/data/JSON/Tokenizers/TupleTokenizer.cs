using System;
using System.Collections.Generic;

using JsonFx.Serialization;
using JsonFx.Serialization.GraphCycles;
using JsonFx.Model;

namespace solnerex.core.data.JSON.Tokenizers
{
    /// <summary>
    /// Writes a pair as a two-item array, the form TupleAnalyzer reads back.
    /// </summary>
    public sealed class TupleTokenizer : ISolnerexTypeTokenizer
    {
        public TupleTokenizer() { }

        public bool Tokenize(SolnerexModelWalker walker, ICycleDetector detector, List<Token<ModelTokenType>> tokens, object value)
        {
            var pair = (Tuple<int, int>) value;
            tokens.Add(new Token<ModelTokenType>(ModelTokenType.ArrayBegin));
            walker.WalkValue(tokens, pair.Item1);
            walker.WalkValue(tokens, pair.Item2);
            tokens.Add(new Token<ModelTokenType>(ModelTokenType.ArrayEnd));
            return true;
        }

        public IEnumerable<Type> TokenizedTypes
        {
            // The pairs the messages carry: coordinates.
            get { return new [] { typeof(Tuple<int, int>) }; }
        }
    }
}
