/*
 * Turns an object into JSON in two steps under the same settings. SolnerexModelWalker turns the
 * object graph into model tokens, and JsonFx's JsonFormatter writes those tokens as text.
 */
using System.Globalization;
using System.IO;
using JsonFx.Json;
using JsonFx.Serialization;

namespace solnerex.core.data.JSON
{
    /// <summary>
    /// Writes objects as JSON text, walked by SolnerexModelWalker.
    /// </summary>
    public class SolnerexJsonWriter
    {
        public readonly DataWriterSettings Settings;

        public SolnerexJsonWriter(DataWriterSettings settings)
        {
            this.Settings = settings;
        }

        public string Write(object data)
        {
            var output = new StringWriter(CultureInfo.InvariantCulture);
            Write(data, output);
            return output.ToString();
        }

        public void Write(object data, TextWriter output)
        {
            // A new walker is made for each call, so every write starts with an empty cycle set.
            new JsonFormatter(this.Settings).Format(new SolnerexModelWalker(this.Settings).GetTokens(data), output);
        }
    }
}
