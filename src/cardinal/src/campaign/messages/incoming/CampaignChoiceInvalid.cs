/*
 * A field-less incoming network message type registered for the JSON message system, so its
 * arrival is the only information it carries.
 */
using core.data.JSON;

namespace cardinal.src.campaign.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class CampaignChoiceInvalid : NetworkMessageEvent
    {
        public CampaignChoiceInvalid()
        {
        }
    }
}
