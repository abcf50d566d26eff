using System;
using System.Collections.Generic;
using JsonFx.Model;
using JsonFx.Serialization;
using JsonFx.Serialization.GraphCycles;

namespace solnerex.core.data.JSON
{
    /// <summary>
    /// Writes the types in TokenizedTypes as tokens in its own way. Returning false leaves the
    /// value to the default handling of SolnerexModelWalker.
    /// </summary>
    public interface ISolnerexTypeTokenizer
    {
        IEnumerable<Type> TokenizedTypes { get; }

        bool Tokenize(SolnerexModelWalker walker, ICycleDetector detector, List<Token<ModelTokenType>> tokens, object value);
    }
}
