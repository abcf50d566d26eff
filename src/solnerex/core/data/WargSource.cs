using solnerex.core.session;

namespace solnerex.core.data.@async {

    /// <summary>
    /// Base for data sources fed by the game server session.
    /// </summary>
    public abstract class WargSource {

        protected readonly SessionProvider sessionProvider;

        public abstract void Initialize();

        /// <summary>
        /// Keeps the session provider for subclasses; each subclass supplies its own Initialize.
        /// </summary>
        public WargSource(SessionProvider sessionProvider) {
            this.sessionProvider = sessionProvider;
        }
    }
}
