/*
 * Converts a stream of JsonFx model tokens into typed objects, with three extension points beyond
 * plain member mapping. The first is per-type ISolnerexTypeAnalyzer instances. The second is
 * message classes picked by a leading "name" property. The third is type-hinted classes picked by
 * a named field. The static registries are filled by the Register methods and shared by every
 * analyzer instance, so registration must happen before analysis. Analyze wraps the tokens in a
 * peekable stream and calls ConsumeValue repeatedly. ConsumeValue hands off to ConsumeArray,
 * ConsumeObject or primitive coercion, and these recurse back into ConsumeValue for nested values.
 * YieldTokens lets an already parsed dictionary go through the same path.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using JsonFx.IO;
using JsonFx.Json;
using JsonFx.Model;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;


namespace core.data.JSON
{
    public sealed class SolnerexModelAnalyzer : ITokenAnalyzer<ModelTokenType>
	{
        /// <summary>
        /// Maps a message name, as produced by MessageUtil.MessageNameFromType, to its class. The
        /// constructor number is only an initial capacity.
        /// </summary>
        private static readonly Dictionary<string, Type> SolnerexJsonMessages = new Dictionary<string, Type>(601);
        /// <summary>
        /// Keys are either exact types or open generic definitions; TryAnalyzers looks up both. One
        /// analyzer instance is stored once for each type it lists.
        /// </summary>
        private static readonly Dictionary<Type, ISolnerexTypeAnalyzer> Analyzers = new Dictionary<Type, ISolnerexTypeAnalyzer>(11);
        /// <summary>
        /// Keyed by the simple Type.Name without the namespace, which is the string the hinting
        /// field must contain.
        /// </summary>
        private static readonly Dictionary<string, Type> TypeHintedClasses = new Dictionary<string, Type>(31);

        #region Constants

        private const string ErrorUnexpectedToken = "Unexpected token ({0})";
        private const string ErrorExpectedArray = "Expected array start ({0})";
        private const string ErrorExpectedArrayItem = "Expected array item or end of array ({0})";
        private const string ErrorUnterminatedArray = "Unterminated array";
        private const string ErrorExpectedObject = "Expected object start ({0})";
        private const string ErrorExpectedPropertyName = "Expected object property name or end of object ({0})";
        private const string ErrorUnterminatedObject = "Unterminated object";

        private static readonly Type IDictionaryType = typeof(IDictionary);
        private static readonly Type StringType = typeof(string);
        private static readonly Type GenericNullable = typeof(Nullable<>);
        private static readonly Type GuidType = typeof(Guid);

        private static readonly Type SerializedLikeAttributeType = typeof(SerializedLikeAttribute);
        private static readonly Type SolnerexJsonMessageAttributeType = typeof(SolnerexJsonMessageAttribute);
        private static readonly Type TypeHintingAttributeType = typeof(TypeHintingAttribute);



        /// <summary>
        /// Full name of the open IDictionary&lt;,&gt; interface, used by GetDictionaryTypes to find
        /// it with GetInterface.
        /// </summary>
        internal static readonly string TypeGenericIDictionary = typeof(IDictionary<,>).FullName;

        #endregion Constants





        #region Fields

        private readonly DataReaderSettings Settings;
        public readonly TypeCoercionUtility Coercion;

        #endregion Fields

        #region Init

        /// <summary>
        /// Reader filters are not applied by this analyzer; the constructor only warns when any are
        /// configured.
        /// </summary>
        public SolnerexModelAnalyzer(DataReaderSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");
            this.Settings = settings;
            this.Coercion = new TypeCoercionUtility(settings, settings.AllowNullValueTypes);

            if (this.Settings.Filters.Any())
            {
                Debug.LogWarning("IDataFilters are not supported by SolnerexModelAnalyzer");
            }
        }

        DataReaderSettings ITokenAnalyzer<ModelTokenType>.Settings
        {
            get { return this.Settings; }
        }

        /// <summary>
        /// The duplicate check runs before each Add. If a name repeats, the types earlier in the
        /// sequence stay registered and the exception stops the rest.
        /// </summary>
        public static void RegisterJSONMessages(IEnumerable<Type> types)
        {
            foreach (Type t in types)
            {
                string name = MessageUtil.MessageNameFromType(t);
                if (SolnerexJsonMessages.ContainsKey(name))
                    throw new System.InvalidOperationException("Duplicate message class for name = " + name);
                SolnerexJsonMessages.Add(MessageUtil.MessageNameFromType(t), t);
            }
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException if two types share a simple name.
        /// </summary>
        public static void RegisterTypeHintedClasses(IEnumerable<Type> types)
        {
            foreach (Type t in types)
            {
                TypeHintedClasses.Add(t.Name, t);
            }
        }

        /// <summary>
        /// Each type must implement ISolnerexTypeAnalyzer and have a public parameterless
        /// constructor. An analyzed type claimed by two analyzers makes Add throw.
        /// </summary>
        public static void RegisterTypeAnalyzers(IEnumerable<Type> types)
        {
            foreach (Type t in types)
            {
                ISolnerexTypeAnalyzer analyzer = (ISolnerexTypeAnalyzer)t.GetConstructor(Type.EmptyTypes).Invoke(new object[] { });
                foreach (Type analyzedT in analyzer.AnalyzedTypes)
                {
                    Analyzers.Add(analyzedT, analyzer);
                }
            }
        }

        #endregion Init

        #region ITokenAnalyzer methods

        public IEnumerable Analyze(IEnumerable<Token<ModelTokenType>> tokens)
        {
            return this.Analyze(tokens, null);
        }

        /// <summary>
        /// Being an iterator, this method checks its arguments only when enumeration begins. Each
        /// top-level value is read with type hinting enabled.
        /// </summary>
        public IEnumerable Analyze(IEnumerable<Token<ModelTokenType>> tokens, Type targetType)
        {
            if (tokens == null)
                throw new ArgumentNullException("tokens");

            var stream = MorePeekableStream<Token<ModelTokenType>>.Create(tokens);

            while (!stream.IsCompleted)
            {
                yield return this.ConsumeValue(stream, targetType, true);
            }
        }

        /// <summary>
        /// Same loop as the non-generic version, but each value is read against TResult and cast to
        /// it.
        /// </summary>
        public IEnumerable<TResult> Analyze<TResult>(IEnumerable<Token<ModelTokenType>> tokens)
        {
            if (tokens == null)
                throw new ArgumentNullException("tokens");

            Type resultType = typeof(TResult);

            var stream = MorePeekableStream<Token<ModelTokenType>>.Create(tokens);

            while (!stream.IsCompleted)
            {
                yield return (TResult)this.ConsumeValue(stream, resultType, true);
            }
        }

        #endregion ITokenAnalyzer methods

        /// <summary>
        /// The ignored argument only lets the compiler infer TResult.
        /// </summary>
        public IEnumerable<TResult> Analyze<TResult>(IEnumerable<Token<ModelTokenType>> tokens, TResult ignored)
        {
            return this.Analyze<TResult>(tokens);
        }

        /// <summary>
        /// These overloads turn a parsed dictionary back into tokens with YieldTokens and analyze
        /// it like fresh input.
        /// </summary>
        public IEnumerable Analyze(Dictionary<string, object> json)
        {
            return Analyze(YieldTokens(json));
        }

        public IEnumerable Analyze(Dictionary<string, object> json, Type targetType)
        {
            return Analyze(YieldTokens(json), targetType);
        }

        public IEnumerable<TResult> Analyze<TResult>(Dictionary<string, object> json)
        {
            return Analyze<TResult>(YieldTokens(json));
        }

        public IEnumerable<TResult> Analyze<TResult>(Dictionary<string, object> json, TResult ignored)
        {
            return Analyze<TResult>(YieldTokens(json), ignored);
        }

        /// <summary>
        /// Tries each route in order: a registered analyzer for targetType, then message hinting
        /// through a leading "name" property, then SerializedLike conversion, and finally a plain
        /// switch on the next token. Only the plain switch consumes tokens directly; the other
        /// routes delegate.
        /// </summary>
        public object ConsumeValue(IMorePeekableStream<Token<ModelTokenType>> tokens, Type targetType, bool useTypeHinting = true)
        {
            object analyzerResult;
            // Registered analyzers are skipped when the stream is already finished or targetType
            // is null (see TryAnalyzers).
            if (!tokens.IsCompleted && TryAnalyzers(tokens, out analyzerResult, targetType))
            {
                return analyzerResult;
            }
            else if (useTypeHinting)
            {
                // Message hinting only peeks, without consuming anything. For input
                // {"name":"Ping",...} with "Ping" registered, the tokens ObjectBegin, Property
                // name and Primitive "Ping" select the Ping class.
                var peekToken = tokens.Peek();
                if (peekToken.TokenType == ModelTokenType.ObjectBegin)
                {
                    var maybeNameProperty = tokens.PeekAhead(1);
                    if (maybeNameProperty.TokenType == ModelTokenType.Property)
                    {
                        var maybeName = maybeNameProperty.Name;
                        if (maybeName.LocalName == "name")
                        {
                            var maybeMessageName = tokens.PeekAhead(2);
                            if (maybeMessageName.TokenType == ModelTokenType.Primitive)
                            {
                                var messageName = maybeMessageName.ValueAsString();
                                Type messageType;
                                if (SolnerexJsonMessages.TryGetValue(messageName, out messageType))
                                {
                                    // With no target type, any registered message is accepted;
                                    // otherwise the message class must fit into targetType.
                                    if (targetType == null || targetType.IsAssignableFrom(messageType))
                                    {
                                        return ConsumeServerHintedValue(tokens, messageType);
                                    }
                                    // A registered message that does not fit targetType turns
                                    // hinting off for this value, so the object is read as
                                    // targetType instead.
                                    useTypeHinting = false;
                                }
                            }
                        }
                    }
                }
            }
            if (TypeHelper.HasAttribute(targetType, SerializedLikeAttributeType))
            {
                Type serializedType = ((SerializedLikeAttribute)TypeHelper.GetAttribute(targetType, SerializedLikeAttributeType)).Type;
                if (serializedType != null)
                {
                    object serializedInst = ConsumeValue(tokens, serializedType, false);
                    if (serializedInst == null)
                        return null;
                    var serializedConstructor = targetType.GetConstructor(new Type[] { serializedType });
                    return serializedConstructor.Invoke(new object[] { serializedInst });
                }
                
            }
            var token = tokens.Peek();
            switch (token.TokenType)
            {
                case ModelTokenType.ArrayBegin:
                {
                    return this.ConsumeArray(tokens, targetType, useTypeHinting);
                }
                case ModelTokenType.ObjectBegin:
                {
                    return this.ConsumeObject(tokens, targetType, useTypeHinting);
                }
                case ModelTokenType.Primitive:
                {
                    // The primitive is popped before coercion, so the stream advances even if
                    // CoerceType throws.
                    tokens.Pop();
                    return this.Coercion.CoerceType(targetType, token.Value);
                }
                default:
                {
                    // The unexpected token is popped before throwing.
                    tokens.Pop();
                    throw new TokenException<ModelTokenType>(token, String.Format(ErrorUnexpectedToken, token.TokenType));
                }
            }
        }

        /// <summary>
        /// For message types, expects an object shaped like {"name":X,"&lt;key&gt;":payload} and
        /// reads only the payload as targetType. The four pops drop ObjectBegin, the name property,
        /// its value and the payload's property name; a final pop drops the closing ObjectEnd. For
        /// example, {"name":"Ping","data":{"id":3}} yields {"id":3} read as the Ping class.
        /// </summary>
        public object ConsumeServerHintedValue(IMorePeekableStream<Token<ModelTokenType>> tokens, Type targetType)
        {
            if (TypeHelper.HasAttribute(targetType, SolnerexJsonMessageAttributeType))
            {
                //--- Remove all the hint tokens, return the next return type as what they actually are
                tokens.Pop();//ObjectBegin
                tokens.Pop();//Property Name
                tokens.Pop();//Property Value
                tokens.Pop();//Property Name (hopefully)
                object messageValue = ConsumeValue(tokens, targetType, true);
                tokens.Pop(); // Remove the rest of the data (closing object token)
                return messageValue;
            }
            // Types without SolnerexJsonMessageAttribute are read from the whole object, including any
            // hint field. Called from ConsumeObject with the hinted type, this goes back through
            // ConsumeObject, where targetType == hintedType stops further redirection.
            return ConsumeObject(tokens, targetType, true);
        }

        public object ConsumeObject(IMorePeekableStream<Token<ModelTokenType>> tokens, Type targetType, bool useTypeHinting = true)
        {
            // Type hinting scans ahead, without consuming, for the attribute's field at the
            // object's own top level. The field's value, looked up in TypeHintedClasses, may
            // redirect reading to a subtype.
            if (useTypeHinting && TypeHelper.HasAttribute(targetType, TypeHintingAttributeType))
            {
                var hintingField = ((TypeHintingAttribute)TypeHelper.GetAttribute(targetType, TypeHintingAttributeType)).HintingField;
                // Depth starts at -1 so the object's own ObjectBegin brings it to 0. Nested
                // objects and arrays raise it, so same-named fields inside them are ignored. With
                // field "kind" in {"kind":"Dog","toy":{"kind":"Ball"}}, the match is the first
                // property, at index 1, and its value is at index 2.
                int depth = -1;
                  //--- Seek forward until we find the hinting field, or run out of desired behavior
                int index = tokens.PeekUntil((x) => 
                {
                    if (x.TokenType == ModelTokenType.ObjectBegin || x.TokenType == ModelTokenType.ArrayBegin)
                    {
                        depth++;
                    }
                    if (x.TokenType == ModelTokenType.ObjectEnd || x.TokenType == ModelTokenType.ArrayEnd)
                    {
                        depth--;
                    }
                    return depth == 0 && x.TokenType == ModelTokenType.Property && x.Name.LocalName == hintingField;
                });
                // A type carrying the hinting attribute must always contain the field; its absence
                // throws.
                if (index != -1)
                {
                    //this should be the value
                    var hintedTypeName = tokens.PeekAhead(index + 1).ValueAsString();
                    Type hintedType;
                    if (TypeHintedClasses.TryGetValue(hintedTypeName, out hintedType))
                    {
                        // Redirects only to a different, assignable type. A hint naming targetType
                        // itself, or an unrelated type, falls through and the object is read as
                        // targetType. This also stops ConsumeServerHintedValue from redirecting
                        // again.
                        if (targetType != hintedType && targetType.IsAssignableFrom(hintedType))
                        {
                            return ConsumeServerHintedValue(tokens, hintedType);
                        }
                    }
                    else
                    {
                        throw new SolnerexModelAnalysisException(targetType, String.Format("Hinted Type {0} was not found!", hintedTypeName));
                    }
                }
                else
                {
                    throw new SolnerexModelAnalysisException(targetType, "Type indicates that it has a type hinting field, but we couldn't find it!");
                }
            }
            var token = tokens.Pop();
            if (token.TokenType != ModelTokenType.ObjectBegin)
            {
                throw new TokenException<ModelTokenType>(token, String.Format(ErrorExpectedObject, token.TokenType));
            }
            // Member maps come from the configured resolver and give the declared type of each
            // known property.
            IDictionary<string, MemberMap> maps = this.Settings.Resolver.LoadMaps(targetType);

            // The instance is created first and filled member by member as the properties arrive.
            object instance = this.Coercion.InstantiateObjectDefaultCtor(targetType);

            while (!tokens.IsCompleted)
            {
                token = tokens.Peek();

                string propertyName;
                switch (token.TokenType)
                {
                    case ModelTokenType.Property:
                    {
                        tokens.Pop();
                        propertyName = token.Name.LocalName;
                        break;
                    }
                    case ModelTokenType.ObjectEnd:
                    {
                        tokens.Pop();
                        // The object is complete only when its ObjectEnd arrives; the filled
                        // instance is then coerced to targetType.
                        return this.Coercion.CoerceType(targetType, instance);
                    }
                    default:
                    {
                        tokens.Pop();
                        throw new TokenException<ModelTokenType>(token, String.Format(ErrorExpectedPropertyName, token.TokenType));
                    }
                }
                // For dictionary targets, every property name becomes a key, and its value is read
                // as the dictionary's value type.
                if (IDictionaryType.IsAssignableFrom(targetType))
                {
                    Type keyType;
                    Type valueType;
                    SolnerexModelAnalyzer.GetDictionaryTypes(targetType, out keyType, out valueType);

                    var obj = ConsumeValue(tokens, valueType);
                    setDictionaryValue((IDictionary)instance, keyType, valueType, propertyName, obj);
                }
                else
                {
                    // A property with no member map is read with no target type and passed to
                    // SetMemberValue by name, with a null map.
                    MemberMap map = null;
                    Type propertyType = null;
                    if (maps != null && maps.TryGetValue(propertyName, out map))
                    {
                        propertyType = map == null ? null : map.Type;
                    }

                    object obj = this.ConsumeValue(tokens, propertyType);
                    this.Coercion.SetMemberValue(instance, targetType, map, propertyName, obj);
                }
            }

            // Running out of tokens before ObjectEnd means the object was never closed.
            throw new TokenException<ModelTokenType>(ModelGrammar.TokenNone, ErrorUnterminatedObject);
        }

        /// <summary>
        /// Converts the JSON property name, which is always a string, into the dictionary's key
        /// type. Types SerializedLike string use their string constructor, Guid keys are parsed,
        /// enums go through EnumUtil, and anything else uses Convert.ChangeType; for example, "42"
        /// becomes the int 42 for an int key.
        /// </summary>
        private static void setDictionaryValue(IDictionary dict, Type keyType, Type propertyType, string propertyName, object propertyValue)
        {

            Type dictType = dict.GetType();

            object propertyKey;

            if (TypeHelper.HasAttribute(keyType, SerializedLikeAttributeType) && 
                ((SerializedLikeAttribute)TypeHelper.GetAttribute(keyType, SerializedLikeAttributeType)).Type == StringType)
            {
                var keyConstructor = keyType.GetConstructor(new Type[] { StringType });
                propertyKey = keyConstructor.Invoke(new object[] { propertyName });
            }
            else if (keyType == GuidType)
            {
                propertyKey = new Guid(propertyName);
            }
            else if (keyType.IsEnum)
            {
                propertyKey = EnumUtil.ParseEnumOrUnsetObject(keyType, propertyName);
            }
            else
            {
                propertyKey = Convert.ChangeType(propertyName, keyType);
            }

            // When the value type is a Nullable<> that matches the dictionary's own value
            // argument, Add is invoked through reflection with the exact generic parameter types.
            // Unlike the indexer, Dictionary.Add throws on a repeated key.
            if (dictType.IsGenericType && propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == GenericNullable)
            {
                //we need to explicitly specify the Nullable version of the value type in the MethodInfo
                Type[] typeParams = dictType.GetGenericArguments();
                if (typeParams[1] == propertyType)
                {
                    MethodInfo method = dictType.GetMethod("Add", typeParams);

                    method.Invoke(dict, new object[] { propertyKey, propertyValue });
                }
                else
                {
                    dict[propertyKey] = propertyValue;
                }
            }
            else
            {
                dict[propertyKey] = propertyValue;
            }
        }

        /// <summary>
        /// Collects the items into a List&lt;object&gt; and converts it to arrayType only at
        /// ArrayEnd. Element types come from arrayType, and the hinting flag passes down to every
        /// item.
        /// </summary>
        public object ConsumeArray(IMorePeekableStream<Token<ModelTokenType>> tokens, Type arrayType, bool useTypeHinting = true)
        {
            var token = tokens.Pop();
            if (token.TokenType != ModelTokenType.ArrayBegin)
            {
                throw new TokenException<ModelTokenType>(token, String.Format(ErrorExpectedArray, token.TokenType));
            }

            Type elementType = TypeCoercionUtility.GetElementType(arrayType);

            List<object> items = new List<object>();

            while (!tokens.IsCompleted)
            {
                token = tokens.Peek();

                object item;
                switch (token.TokenType)
                {
                    case ModelTokenType.ArrayBegin:
                    case ModelTokenType.ObjectBegin:
                    case ModelTokenType.Primitive:
                    {
                        item = this.ConsumeValue(tokens, elementType, useTypeHinting);
                        break;
                    }
                    case ModelTokenType.ArrayEnd:
                    {
                        // pop end token
                        tokens.Pop();

                        return this.Coercion.CoerceCollection(arrayType, elementType, items);
                    }
                    default:
                    {
                        tokens.Pop();
                        throw new TokenException<ModelTokenType>(token, String.Format(ErrorExpectedArrayItem, token.TokenType));
                    }
                }

                items.Add(item);
            }

            // Running out of tokens before ArrayEnd means the array was never closed.
            throw new TokenException<ModelTokenType>(ModelGrammar.TokenNone, ErrorUnterminatedArray);
        }

        /// <summary>
        /// An exact type entry is tried first. Only when none exists is a closed generic type
        /// matched by its definition; for example, List&lt;int&gt; falls back to an analyzer
        /// registered for List&lt;&gt;. An analyzer may decline by returning false, and the caller
        /// then uses the default path.
        /// </summary>
        private bool TryAnalyzers(IMorePeekableStream<Token<ModelTokenType>> tokens, out object result, Type type)
        {
            if (type != null)
            {
                ISolnerexTypeAnalyzer analyzer;
                if (Analyzers.TryGetValue(type, out analyzer))
                {
                    if (analyzer.Analyze(this, tokens, type, out result))
                    {
                        return true;
                    }
                }
                else if (type.IsGenericType && !type.IsGenericTypeDefinition && Analyzers.TryGetValue(type.GetGenericTypeDefinition(), out analyzer))
                {
                    if (analyzer.Analyze(this, tokens, type, out result))
                    {
                        return true;
                    }
                }
            }
            result = null;
            return false;
        }

        /// <summary>
        /// For Dictionary&lt;string,int&gt;, this returns string and int. It returns false with
        /// both outputs null when targetType is null or does not implement the generic IDictionary.
        /// </summary>
        public static bool GetDictionaryTypes(Type targetType, out Type keyType, out Type valueType)
        {
            keyType = null;
            valueType = null;
            if (targetType == null)
            {
                return false;
            }

            Type dictType = targetType.GetInterface(TypeGenericIDictionary, false);
            if (dictType == null)
            {
                return false;
            }

            Type[] genericParams = dictType.GetGenericArguments();
            keyType = genericParams[0];
            valueType = genericParams[1];

            return (keyType != null && valueType != null);
        }
        /// <summary>
        /// Rebuilds model tokens from parsed data. Dictionary&lt;string,object&gt; becomes an
        /// object and object[] becomes an array, both recursively; every other value, null
        /// included, becomes one primitive. For example, {"a":[1,2]} yields ObjectBegin, Property
        /// a, ArrayBegin, Primitive 1, Primitive 2, ArrayEnd, ObjectEnd.
        /// </summary>
        public static IEnumerable<Token<ModelTokenType>> YieldTokens(object obj)
        {
            if (obj is Dictionary<string, object>)
            {
                yield return new Token<ModelTokenType>(ModelTokenType.ObjectBegin);
                Dictionary<string, object> dict = (Dictionary<string, object>)obj;
                foreach (var kv in dict)
                {
                    yield return new Token<ModelTokenType>(ModelTokenType.Property, new DataName(kv.Key));
                    foreach (var token in YieldTokens(kv.Value))
                    {
                        yield return token;
                    }
                }
                yield return new Token<ModelTokenType>(ModelTokenType.ObjectEnd);
            }
            else if (obj is object[])
            {
                yield return new Token<ModelTokenType>(ModelTokenType.ArrayBegin);
                foreach (var value in (object[])obj)
                {
                    foreach (var token in YieldTokens(value))
                    {
                        yield return token;
                    }
                }
                yield return new Token<ModelTokenType>(ModelTokenType.ArrayEnd);
            }
            else
            {
                yield return new Token<ModelTokenType>(ModelTokenType.Primitive, obj);
            }
        }
    }

    /// <summary>
    /// Marker attribute with no data, usable once per class and inherited by subclasses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class HasStringLikeKeyAttribute: Attribute
    {
        public HasStringLikeKeyAttribute()
        {
        }
    }
}
