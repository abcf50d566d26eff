/*
 * Tokenizer that writes a DateTime as one primitive token holding milliseconds since the Unix
 * epoch, and returns false without adding a token for any other value.
 */
using System;
using System.Collections.Generic;

using JsonFx.Serialization;
using JsonFx.Serialization.GraphCycles;
using JsonFx.Json;
using JsonFx.Model;

using solnerex.core.util;

namespace solnerex.core.data.JSON.Tokenizers
{
    public sealed class DateTimeTokenizer : ISolnerexTypeTokenizer
    {
        public DateTimeTokenizer() { }

        public bool Tokenize(SolnerexModelWalker walker, ICycleDetector detector, List<Token<ModelTokenType>> tokens, object value)
        {
            if (value is DateTime) {
                DateTime dt = (DateTime) value;

                // Example: 1970-01-01 00:00:01 UTC becomes the primitive 1000, and fractions of a
                // millisecond are dropped.
                tokens.Add(ModelGrammar.TokenPrimitive(UnixTimeUtil.ToUnixTimeMilliseconds(dt)));
                
                return true;
            } else  {
                return false;
            }
        }

        public System.Collections.Generic.IEnumerable<System.Type> TokenizedTypes
        {
            get { return new [] { typeof(DateTime) }; }
        }
    }
}
