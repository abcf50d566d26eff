using System;
using System.Collections.Generic;
using core.data.JSON;
using core.data.JSON.Analyzers;
using JsonFx.IO;
using JsonFx.Model;
using JsonFx.Serialization;

namespace solnerex.core.attributes
{
    /// <summary>
    /// Reads an attribute from {"name": key, "value": v, "originalValue": v, "modValue": v}, the
    /// values typed by the definition of its key, and a set of attributes from an array of them.
    /// </summary>
    [SolnerexTypeAnalyzer]
    public sealed class AttributeAnalyzer : ISolnerexTypeAnalyzer
    {
        #region Constructor overrides
        public AttributeAnalyzer() { }
        #endregion
        #region Implementation of ISolnerexTypeAnalyzer
        public IEnumerable<Type> AnalyzedTypes
        {
            get { return new[] { typeof(IAttribute), typeof(MutableAttributes) }; }
        }

        public bool Analyze(SolnerexModelAnalyzer analyzer, IMorePeekableStream<Token<ModelTokenType>> tokens, Type targetType, out object result)
        {
            var peek = tokens.Peek();
            if (targetType == typeof(MutableAttributes) && peek.TokenType == ModelTokenType.ArrayBegin)
            {
                var attributes = new MutableAttributes();
                foreach (IAttribute attribute in (IAttribute[])analyzer.ConsumeArray(tokens, typeof(IAttribute[])))
                {
                    // An attribute of a key the definitions don't know is read as null and left out.
                    if (attribute != null)
                    {
                        attributes.SetAttribute(attribute);
                    }
                }
                result = attributes;
                return true;
            }
            if (targetType == typeof(IAttribute) && peek.TokenType == ModelTokenType.ObjectBegin)
            {
                // The fields are taken as read first, since the key, wherever it stands, gives the
                // type of the values.
                var fields = (Dictionary<string, object>)analyzer.ConsumeValue(tokens, typeof(Dictionary<string, object>), false);
                var definition = (IAttributeDefinition)read(analyzer, fields, "name", typeof(IAttributeDefinition));
                result = definition == null ? null : definition.Factory(
                    read(analyzer, fields, "value", definition.ValueType),
                    read(analyzer, fields, "originalValue", definition.ValueType),
                    read(analyzer, fields, "modValue", definition.ValueType));
                return true;
            }
            // Other tokens are left to the default handling.
            result = null;
            return false;
        }
        #endregion

        private static object read(SolnerexModelAnalyzer analyzer, Dictionary<string, object> fields, string name, Type type)
        {
            object field;
            fields.TryGetValue(name, out field);
            return analyzer.ConsumeValue(MorePeekableStream<Token<ModelTokenType>>.Create(SolnerexModelAnalyzer.YieldTokens(field)), type);
        }
    }
}
