// Stand-in replacing the JsonFx library's JSON tokenizer: JSON text to model tokens, read by Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using JsonFx.Model;
using JsonFx.Serialization;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonTokenizer
    {
        public List<Token<ModelTokenType>> GetTokens(string text)
        {
            List<Token<ModelTokenType>> tokens = new List<Token<ModelTokenType>>();
            JsonTextReader reader = new JsonTextReader(new StringReader(text));
            reader.DateParseHandling = DateParseHandling.None;
            try
            {
                while (reader.Read())
                {
                    switch (reader.TokenType)
                    {
                        case JsonToken.StartObject: tokens.Add(new Token<ModelTokenType>(ModelTokenType.ObjectBegin)); break;
                        case JsonToken.EndObject: tokens.Add(new Token<ModelTokenType>(ModelTokenType.ObjectEnd)); break;
                        case JsonToken.StartArray: tokens.Add(new Token<ModelTokenType>(ModelTokenType.ArrayBegin)); break;
                        case JsonToken.EndArray: tokens.Add(new Token<ModelTokenType>(ModelTokenType.ArrayEnd)); break;
                        case JsonToken.PropertyName: tokens.Add(new Token<ModelTokenType>(ModelTokenType.Property, new DataName((string)reader.Value))); break;
                        case JsonToken.Comment: break;
                        default:
                            // Whole numbers that fit are ints, larger ones stay longs.
                            object value = reader.Value;
                            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                                value = (int)(long)value;
                            tokens.Add(ModelGrammar.TokenPrimitive(value));
                            break;
                    }
                }
            }
            catch (JsonReaderException ex)
            {
                throw new DeserializationException(ex.Message, IndexOf(text, ex.LineNumber, ex.LinePosition), ex.LineNumber, ex.LinePosition, ex);
            }
            return tokens;
        }

        private static int IndexOf(string text, int line, int column)
        {
            int index = 0;
            for (int i = 1; i < line && index >= 0; i++)
                index = text.IndexOf('\n', index) + 1;
            return Math.Min(Math.Max(index, 0) + column, text.Length);
        }
    }
}
