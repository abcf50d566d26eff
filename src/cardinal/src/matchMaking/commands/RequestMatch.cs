/*
 * Submits a matchmaking request and waits until the returned state is no longer active or reports
 * Found, then records that state's error. Status returns NONE until the waiting ends.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.matchmaking;

namespace cardinal.src.matchMaking.commands
{
    public class RequestMatch : Command, IFailable
    {
        public State State { get; private set; }

        private ErrorInfo status;
        readonly IRequest request;

        public RequestMatch(IRequest request)
        {
            this.request = request;
        }

        protected override IEnumerator execute()
        {
            status = ErrorInfo.NONE;
            State = Finder.FindOrThrow<MatchmakingProvider>().RequestMatch(request);
            while (State.IsActive && State.Status != Statuses.Found) yield return null;
            status = State.Error;
        }

        public ErrorInfo Status()
        {
            return status;
        }

        /// <summary>
        /// Exposes the base command's Completed through the IFailable interface.
        /// </summary>
        bool IFailable.Completed
        {
            get { return base.Completed; }
        }
    }
}
