/*
 * Empty JSON message class with no fields; only its type is sent.
 */
using core.data.JSON;

namespace cardinal.src.ranked.messages.outgoing
{
    [SolnerexJsonMessage(false)]
    public class RequestRankedSystemRanksTable { }
}
