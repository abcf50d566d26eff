/*
 * An outgoing JSON message with no fields and an empty constructor.
 */
using core.data.JSON;

namespace cardinal.src.store.messages.outgoing
{
    [SolnerexJsonMessage]
    public class RecheckEmailVerification
    {
        public RecheckEmailVerification()
        {
        }
    }
}
