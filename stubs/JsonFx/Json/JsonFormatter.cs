// Stand-in replacing the JsonFx library's JSON formatter: model tokens to JSON text, written by Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using JsonFx.Model;
using JsonFx.Serialization;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonFormatter
    {
        private readonly DataWriterSettings Settings;

        public JsonFormatter(DataWriterSettings settings)
        {
            this.Settings = settings;
        }

        public void Format(IEnumerable<Token<ModelTokenType>> tokens, TextWriter output)
        {
            JsonTextWriter writer = new JsonTextWriter(output);
            writer.Formatting = this.Settings.PrettyPrint ? Formatting.Indented : Formatting.None;
            foreach (Token<ModelTokenType> token in tokens)
            {
                switch (token.TokenType)
                {
                    case ModelTokenType.ObjectBegin: writer.WriteStartObject(); break;
                    case ModelTokenType.ObjectEnd: writer.WriteEndObject(); break;
                    case ModelTokenType.ArrayBegin: writer.WriteStartArray(); break;
                    case ModelTokenType.ArrayEnd: writer.WriteEndArray(); break;
                    case ModelTokenType.Property: writer.WritePropertyName(token.Name.LocalName); break;
                    case ModelTokenType.Primitive: writer.WriteValue(token.Value); break;
                }
            }
            writer.Flush();
        }
    }
}
