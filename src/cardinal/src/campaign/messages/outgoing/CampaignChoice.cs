/*
 * An outgoing JSON message that carries one localizable selection, serialized under the key
 * "selection" by its JsonName attribute.
 */
using core.data.JSON;
using solnerex.core.localization;
using JsonFx.Json;

namespace cardinal.src.campaign.messages.outgoing
{
    [SolnerexJsonMessage(false)]
    public class CampaignChoice
    {
        [JsonName("selection")]
        public LocalizableText Selection;

        public CampaignChoice(LocalizableText selection)
        {
            this.Selection = selection;
        }
    }
}
