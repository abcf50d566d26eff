using System;
using solnerex.core.errorInfo;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.session;

namespace solnerex.core.matchmaking
{
    /// <summary>
    /// Matchmaking through the game server: a request is written as its own message, and the
    /// server's queue notices move the current State along. Errors go to the error handler, if any.
    /// </summary>
    public class WargMatchmakingSource : VersionedModel, IMatchmakingSource
    {
        private readonly SessionProvider sessionProvider;
        private readonly IHandleErrorInfo errorHandler;

        public State Current { get; private set; }

        public WargMatchmakingSource(SessionProvider sessionProvider, IHandleErrorInfo errorHandler = null)
        {
            this.sessionProvider = sessionProvider;
            this.errorHandler = errorHandler;

            sessionProvider.AddListener<MatchQueueEntered>(handle);
            sessionProvider.AddListener<MatchRequestSent>(_ => setStatus(Statuses.RESPONDED));
            sessionProvider.AddListener<MatchFound>(evt => { if (Current != null && Current.IsActive) Current.GameID = evt.GameID; setStatus(Statuses.Found); });
            sessionProvider.AddListener<MatchQueueLeft>(_ => { if (Current != null && Current.Status != Statuses.Found) setStatus(Statuses.Canceled); });
            sessionProvider.AddListener<MatchQueueJoinFailed>(evt => TerminateRequest(evt.Reason));
            sessionProvider.AddListener<DeckNotValidForQueue>(_ => TerminateRequest("Deck not valid for queue"));
            sessionProvider.AddListener<SessionProvider.Disconnected>(_ => endWith(ErrorInfo.DISCONNECTED));
        }

        /// <summary>
        /// Only one request at a time: asking while one is active throws.
        /// </summary>
        public State RequestMatch(IRequest request)
        {
            if (Current != null && Current.IsActive)
            {
                throw new InvalidOperationException("A match request is already active.");
            }

            Current = new State(request);
            sessionProvider.Write(request);
            markDirty();
            return Current;
        }

        public void CancelRequest()
        {
            if (!TryCancelRequest())
            {
                throw new InvalidOperationException("No cancellable match request.");
            }
        }

        /// <summary>
        /// Sends the request's cancel message; the request stays Canceling until the server
        /// answers that the queue was left.
        /// </summary>
        public bool TryCancelRequest()
        {
            var cancellable = Current == null ? null : Current.Request as ICancellableWargRequest;
            if (cancellable == null || !Current.IsActive || Current.Status == Statuses.Found || Current.Status == Statuses.Canceling)
            {
                return false;
            }

            sessionProvider.Write(cancellable.GetCancelMessage());
            setStatus(Statuses.Canceling);
            return true;
        }

        /// <summary>
        /// Ends the current request with the error: an ErrorInfo as it is, an exception or any
        /// other value as a failure carrying it.
        /// </summary>
        public void TerminateRequest(object error)
        {
            if (error is ErrorInfo)
            {
                endWith((ErrorInfo)error);
            }
            else
            {
                endWith(error as Exception ?? new Exception(Convert.ToString(error)));
            }
        }

        private void endWith(ErrorInfo error)
        {
            if (Current == null || !Current.IsActive) return;
            Current.Error = error;
            setStatus(Statuses.Error);
            if (errorHandler != null) errorHandler.Handle(error);
        }

        private void handle(MatchQueueEntered evt)
        {
            if (Current == null || !Current.IsActive) return;
            Current.Wait = new QueueWait(TimeSpan.FromSeconds(evt.EstimatedWait));
            setStatus(Statuses.QUEUED);
        }

        private void setStatus(Statuses status)
        {
            if (Current == null || !Current.IsActive) return;
            Current.Status = status;
            markDirty();
        }
    }
}
