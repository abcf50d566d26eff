/*
 * Queue contract that accepts game messages, optionally reporting errors through ErrorInfo, and
 * exposes a Blocking flag.
 */
namespace solnerex.core.match.delorean
{
    public interface IDeloreanExecutionQueue {
        void Enqueue(IGameMessage message);
        void Enqueue(IGameMessage message, out ErrorInfo error);
        bool Blocking {get;}
    }
}
