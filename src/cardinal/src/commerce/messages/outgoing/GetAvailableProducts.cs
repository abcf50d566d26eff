/*
 * An outgoing JSON message type that has no fields at all.
 */
using core.data.JSON;
#pragma warning disable 0649

namespace cardinal.src.commerce.messages.outgoing
{
    [SolnerexJsonMessage]
    public class GetAvailableProducts
    {

    }
}
