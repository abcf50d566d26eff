using solnerex.core.localization;
using solnerex.core.match;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    /// <summary>
    /// An arrow pointing at the given entities, with its handle, highlight parameters, label and
    /// delay in milliseconds, each read from the JSON key given in its attribute.
    /// </summary>
    public class ShowArrow : ClientAction
    {
        [JsonName("handle")]
        public readonly ArrowID Handle;
        [JsonName("entityIDs")]
        public readonly EntityID[] EntityIDs;
        [JsonName("additionalParams")]
        public readonly string AdditionalParams;
        [JsonName("label")]
        public readonly LocalizableText Label;
        [JsonName("waitMilliseconds")]
        public readonly long WaitMilliseconds;

        public ShowArrow(ArrowID handle, EntityID[] entityIDs)
        {
            Handle = handle;
            EntityIDs = entityIDs;
        }

        public ShowArrow(EntityID[] entityIDs)
        {
            EntityIDs = entityIDs;
        }
    }
}
