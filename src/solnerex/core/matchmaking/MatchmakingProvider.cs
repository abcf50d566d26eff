/*
 * Data provider that passes every matchmaking call to one IMatchmakingSource. The source is set
 * once through SetSource, and every forwarding member needs it to be set. Version adds the
 * source's version to the provider's own. Pausing the application tries to cancel any pending
 * request.
 */
using System;
using solnerex.core.data.providers;
using solnerex.core.matchmaking.messages;

namespace solnerex.core.matchmaking
{

    public class MatchmakingProvider : DataProvider
    {
        private IMatchmakingSource source;

        public State Current
        {
            get { return this.source.Current; }
        }

        public State RequestMatch(IRequest request)
        {
            return this.source.RequestMatch(request);
        }

        public void CancelRequest()
        {
            this.source.CancelRequest();
        }

        public bool TryCancelRequest()
        {
            return this.source.TryCancelRequest();
        }

        public void TerminateRequest(object error)
        {
            this.source.TerminateRequest(error);
        }

        /// <summary>
        /// One-time setup that rejects null and any second call, then marks the provider
        /// initialized.
        /// </summary>
        public void SetSource(IMatchmakingSource source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (this.source != null)
            {
                throw new InvalidOperationException("Source already set.");
            }

            this.source = source;
            this.Initialized = true;
        }

        /// <summary>
        /// Adds the two versions, so a change in either one changes the result.
        /// </summary>
        public override ulong Version
        {
            get
            {
                return base.Version + this.source.Version;
            }
        }

        public static MatchmakingProvider Find()
        {
            return Finder.FindOrThrow<MatchmakingProvider>();
        }

        /// <summary>
        /// Unity calls this on pause and resume. Only a pause cancels, and only once a source
        /// exists.
        /// </summary>
        private void OnApplicationPause(bool isPaused)
        {
            if (isPaused && source != null)
            {
                this.source.TryCancelRequest();
            }
        }
    }
}
