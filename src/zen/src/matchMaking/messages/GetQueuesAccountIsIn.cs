/*
 * Empty JSON message type with no fields to serialize.
 */
using core.data.JSON;
namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class GetQueuesAccountIsIn
    {}
}
