using System;
using System.IO;
using JsonFx.Json;
using JsonFx.Model;
using JsonFx.Serialization;

namespace core.data.JSON
{
    /// <summary>
    /// Reads JSON text into objects through SolnerexModelAnalyzer. Only the first value of the
    /// text is read; empty text gives null.
    /// </summary>
    public class SolnerexJsonReader
    {
        private readonly SolnerexModelAnalyzer analyzer;

        public SolnerexJsonReader(DataReaderSettings settings)
        {
            this.analyzer = new SolnerexModelAnalyzer(settings);
        }

        /// <summary>
        /// Malformed text or tokens that do not fit throw DeserializationException.
        /// </summary>
        public object Read(string input, Type targetType)
        {
            var tokens = new JsonTokenizer().GetTokens(input);
            try
            {
                foreach (object value in this.analyzer.Analyze(tokens, targetType))
                {
                    return value;
                }
                return null;
            }
            catch (TokenException<ModelTokenType> ex)
            {
                throw new DeserializationException(ex.Message, -1, -1, -1, ex);
            }
        }

        public void Read<T>(Stream input, out T value)
        {
            value = (T)Read(new StreamReader(input).ReadToEnd(), typeof(T));
        }
    }
}
