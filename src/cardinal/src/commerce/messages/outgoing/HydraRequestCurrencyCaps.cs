/*
 * Empty JSON message sent to ask for the currency caps.
 */
using core.data.JSON;

namespace cardinal.src.commerce.messages.outgoing
{
    [SolnerexJsonMessage(false)]
    public class HydraRequestCurrencyCaps
    {
    }
}
