/*
 * Client action that carries one LocalizableText, serialized under the JSON key "text".
 */
using solnerex.core.localization;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    public class FailFeedback : ClientAction
    {
        [JsonName("text")]
        public readonly LocalizableText Text;

        public FailFeedback(LocalizableText text)
        {
            Text = text;
        }
    }
}
