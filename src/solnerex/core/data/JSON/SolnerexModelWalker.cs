/*
 * Builds the flat token list JsonFormatter reads through recursion between WalkValue and
 * WalkObject. Each value's form is chosen in a fixed order: null, registered tokenizer,
 * string-like, enum, primitive, then dictionary, other enumerable, message and plain object. The
 * tokenizer table is static and shared by every walker, while the cycle set belongs to one
 * instance. Tokenizers get this walker as both walker and detector, so the values they pass back
 * to WalkValue land in the same list and are checked against the same path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using core.data.JSON;
using JsonFx.Model;
using JsonFx.Serialization;
using JsonFx.Serialization.GraphCycles;
using JsonFx.Serialization.Resolvers;

namespace solnerex.core.data.JSON
{
    /// <summary>
    /// Turns an object graph into tokens: messages in their name/value envelope, SerializedLike
    /// types in their serialized form, dictionaries as objects, other collections as arrays and
    /// other objects by their member maps. It is its own cycle detector: an object met again
    /// inside itself throws.
    /// </summary>
    public sealed class SolnerexModelWalker : ICycleDetector
    {
        /// <summary>
        /// Keyed by exact runtime type, because WalkValue looks up value.GetType(); a subclass of a
        /// registered type is not matched.
        /// </summary>
        private static readonly Dictionary<Type, ISolnerexTypeTokenizer> Tokenizers = new Dictionary<Type, ISolnerexTypeTokenizer>();

        private readonly DataWriterSettings Settings;
        /// <summary>
        /// Holds only the objects on the path from the root down to the current value. Each object
        /// is added before it is descended into and removed after, so a shared object reached by
        /// two separate paths is written twice rather than flagged.
        /// </summary>
        private readonly HashSet<object> walking = new HashSet<object>(ReferenceEqualityComparer.Instance);

        public SolnerexModelWalker(DataWriterSettings settings)
        {
            this.Settings = settings;
        }

        /// <summary>
        /// Each tokenizer type needs a public parameterless constructor. A type tokenized by two
        /// tokenizers makes Add throw.
        /// </summary>
        public static void RegisterTypeTokenizers(IEnumerable<Type> types)
        {
            foreach (Type t in types)
            {
                var tokenizer = (ISolnerexTypeTokenizer)Activator.CreateInstance(t);
                foreach (Type tokenizedT in tokenizer.TokenizedTypes)
                {
                    Tokenizers.Add(tokenizedT, tokenizer);
                }
            }
        }

        public List<Token<ModelTokenType>> GetTokens(object value)
        {
            var tokens = new List<Token<ModelTokenType>>();
            WalkValue(tokens, value);
            return tokens;
        }

        public void WalkValue(List<Token<ModelTokenType>> tokens, object value)
        {
            if (value == null)
            {
                tokens.Add(ModelGrammar.TokenPrimitive(null));
                return;
            }
            Type type = value.GetType();
            ISolnerexTypeTokenizer tokenizer;
            // When a tokenizer returns false, the checks below still run, and any tokens it added
            // before declining stay in the list.
            if (Tokenizers.TryGetValue(type, out tokenizer) && tokenizer.Tokenize(this, this, tokens, value))
            {
                return;
            }
            var serializedLike = (SerializedLikeAttribute)TypeHelper.GetAttribute(type, typeof(SerializedLikeAttribute));
            // Only a SerializedLike of string is handled here, through ToString; any other target
            // type falls through to the checks below.
            if (serializedLike != null && serializedLike.Type == typeof(string))
            {
                tokens.Add(ModelGrammar.TokenPrimitive(value.ToString()));
                return;
            }
            // Enums are written by their name from ToString rather than by their number.
            if (type.IsEnum)
            {
                tokens.Add(ModelGrammar.TokenPrimitive(value.ToString()));
                return;
            }
            // IConvertible covers string, bool, char, DateTime and the numeric types. A string is
            // therefore written here and never reaches the IEnumerable branch below.
            if (value is IConvertible || value is Guid)
            {
                tokens.Add(ModelGrammar.TokenPrimitive(value));
                return;
            }
            // Primitives have returned by this point, so only values that can nest are tracked. A
            // failed Add means the value contains itself; for example, a list added to itself
            // throws here.
            if (!((ICycleDetector)this).Add(value))
            {
                throw new InvalidOperationException("Cycle in the object graph at " + type);
            }
            // IDictionary is tested before IEnumerable because a dictionary is also enumerable and
            // would otherwise come out as an array of entries.
            if (value is IDictionary)
            {
                tokens.Add(new Token<ModelTokenType>(ModelTokenType.ObjectBegin));
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    // Keys become property names through invariant-culture conversion; for
                    // example, an int key 5 becomes "5".
                    tokens.Add(new Token<ModelTokenType>(ModelTokenType.Property, new DataName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture))));
                    WalkValue(tokens, entry.Value);
                }
                tokens.Add(new Token<ModelTokenType>(ModelTokenType.ObjectEnd));
            }
            else if (value is IEnumerable)
            {
                tokens.Add(new Token<ModelTokenType>(ModelTokenType.ArrayBegin));
                foreach (object item in (IEnumerable)value)
                {
                    WalkValue(tokens, item);
                }
                tokens.Add(new Token<ModelTokenType>(ModelTokenType.ArrayEnd));
            }
            else if (TypeHelper.HasAttribute(type, typeof(SolnerexJsonMessageAttribute)))
            {
                // A message is wrapped as name/value, with its member object as the value. Message
                // types that are also collections take the branches above instead.
                tokens.Add(new Token<ModelTokenType>(ModelTokenType.ObjectBegin));
                tokens.Add(new Token<ModelTokenType>(ModelTokenType.Property, new DataName("name")));
                tokens.Add(ModelGrammar.TokenPrimitive(MessageUtil.MessageNameFromType(type)));
                tokens.Add(new Token<ModelTokenType>(ModelTokenType.Property, new DataName("value")));
                WalkObject(tokens, value, type);
                tokens.Add(new Token<ModelTokenType>(ModelTokenType.ObjectEnd));
            }
            else
            {
                WalkObject(tokens, value, type);
            }
            ((ICycleDetector)this).Remove(value);
        }

        private void WalkObject(List<Token<ModelTokenType>> tokens, object value, Type type)
        {
            tokens.Add(new Token<ModelTokenType>(ModelTokenType.ObjectBegin));
            // Settings.Resolver decides which members appear and under what names.
            foreach (MemberMap map in this.Settings.Resolver.LoadMaps(type).Values)
            {
                tokens.Add(new Token<ModelTokenType>(ModelTokenType.Property, new DataName(map.Name)));
                // Member values go back through WalkValue, so nesting at any depth gets the same
                // handling.
                WalkValue(tokens, map.GetValue(value));
            }
            tokens.Add(new Token<ModelTokenType>(ModelTokenType.ObjectEnd));
        }

        /// <summary>
        /// Returns false for an object already on the current path, which WalkValue turns into the
        /// cycle exception.
        /// </summary>
        bool ICycleDetector.Add(object item)
        {
            return this.walking.Add(item);
        }

        void ICycleDetector.Remove(object item)
        {
            this.walking.Remove(item);
        }
    }
}
