/*
 * Sends one message through a session and waits until a matching success reply, a matching failure
 * reply or a disconnect arrives, then records which one happened. The three listeners are attached
 * before the write and detached only after the wait ends, so the command never misses a reply and
 * never leaves listeners behind once it has finished.
 */
using System;
using System.Collections;
using solnerex.core.commands;

namespace solnerex.core.session.commands
{
    public sealed class WriteToSessionAndAwaitResponse<TSuccessResponse, TFailureResponse> : Command
    {
        public TSuccessResponse SuccessResponse { get; private set; }
        public TFailureResponse FailureResponse { get; private set; }
        public ErrorInfo ErrorInfo { get; private set; }
        public SessionResponseResult ResponseResult { get; private set; }

        private readonly SessionProvider sessionProvider;
        private readonly object messageToWrite;
        private readonly Func<TSuccessResponse, bool> successFilter;
        private readonly Func<TFailureResponse, bool> failureFilter;

        public WriteToSessionAndAwaitResponse(SessionProvider sessionProvider, object messageToWrite,
            Func<TSuccessResponse, bool> successFilter = null, Func<TFailureResponse, bool> failureFilter = null)
        {
            this.sessionProvider = sessionProvider;
            this.messageToWrite = messageToWrite;
            this.successFilter = successFilter;
            this.failureFilter = failureFilter;
        }

        /// <summary>
        /// Outcome is stored in ResponseResult, and the matching payload in SuccessResponse,
        /// FailureResponse or ErrorInfo; callers read them after the command completes.
        /// </summary>
        protected override IEnumerator execute()
        {
            Action<TSuccessResponse> onSuccess = success =>
            {
                // A null filter accepts every message of this type; a rejected message leaves
                // ResponseResult at NONE, so the wait continues.
                if (successFilter == null || successFilter(success))
                {
                    ResponseResult = SessionResponseResult.Success;
                    SuccessResponse = success;
                }
            };

            Action<TFailureResponse> onFailure = failure =>
            {
                if (failureFilter == null || failureFilter(failure))
                {
                    ResponseResult = SessionResponseResult.Failure;
                    FailureResponse = failure;
                }
            };

            Action<SessionProvider.Disconnected> onDisconnected = disconnectedMsg =>
            {
                // A disconnect needs no filter: it ends the wait with error code -1 and the reason
                // carried in the exception message.
                ResponseResult = SessionResponseResult.Error;
                ErrorInfo = new ErrorInfo()
                {
                    Code = -1,
                    Exception = new Exception($"Disconnected. Reason: {disconnectedMsg.Reason}")
                };
            };

            // Listeners must be attached before Write, so a reply delivered during or right after
            // the write is still seen.
            sessionProvider.AddListener(onSuccess);
            sessionProvider.AddListener(onFailure);
            sessionProvider.AddListener(onDisconnected);

            sessionProvider.Write(messageToWrite);

            // Polls until one of the handlers moves ResponseResult away from NONE; with no
            // matching reply and no disconnect, it waits indefinitely.
            yield return new While(() => ResponseResult == SessionResponseResult.NONE);

            sessionProvider.RemoveListener(onSuccess);
            sessionProvider.RemoveListener(onFailure);
            sessionProvider.RemoveListener(onDisconnected);
        }
    }
}
