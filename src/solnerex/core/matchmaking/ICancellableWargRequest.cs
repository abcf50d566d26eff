/*
 * Cancellable request that can produce the message used to cancel it.
 */
using solnerex.core.session.commands;

namespace solnerex.core.matchmaking
{
    public interface ICancellableWargRequest : IWargRequest, IRequest
    {
        object GetCancelMessage();
    }
}
