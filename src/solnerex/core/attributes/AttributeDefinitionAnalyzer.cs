/*
 * Lets the JSON reader turn a primitive token into an IAttributeDefinition by looking it up in the
 * global AttributeDefinitions registry. For any other token it returns false and leaves the stream
 * untouched.
 */
using System;
using System.Collections.Generic;
using core.data.JSON;
using core.data.JSON.Analyzers;
using JsonFx.IO;
using JsonFx.Model;
using JsonFx.Serialization;

namespace solnerex.core.attributes
{
    [SolnerexTypeAnalyzer]
    public sealed class AttributeDefinitionAnalyzer : ISolnerexTypeAnalyzer
    {
        #region Constructor overrides
        public AttributeDefinitionAnalyzer() { }
        #endregion
        #region Implementation of ISolnerexTypeAnalyzer
        public IEnumerable<Type> AnalyzedTypes
        {
            get { return new[] { typeof(IAttributeDefinition) }; }
        }

        public bool Analyze(SolnerexModelAnalyzer analyzer, IMorePeekableStream<Token<ModelTokenType>> tokens, Type targetType, out object result)
        {
            var peek = tokens.Peek();
            if (peek.TokenType == ModelTokenType.Primitive)
            {
                tokens.Pop();
                // The token value is cast to int and used as the index, so a primitive 5 gives
                // Definitions[5]. AttributeDefinitions.Initialize must have run before this.
                result = AttributeDefinitions.Definitions[(int)peek.Value];
                return true;
            }
            result = null;
            return false;
        }
        #endregion
    }
}
