/*
 * Fetches the country code from the location URL in preferences and serves it as countryCode. A
 * fetch starts only when the provider is not initialized, not already loading, Start has run and a
 * request was made. Each session connect retries under the same conditions, and each disconnect
 * clears the code. Status holds the last fetch's error info, reset to NONE when each attempt
 * begins.
 */
using cardinal.preferences;
using cardinal.src.commerce;
using cardinal.src.commerce.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using System.Collections;

namespace cardinal.taldeno
{
    public sealed class TALDENOCountryCodeProvider : CountryCodeProvider
    {
        protected override string countryCode { get { return taldenoCountryCode; } }
        private ErrorInfo status;
        public override ErrorInfo Status() { return status; }

        /// <summary>
        /// Requests made before Start wait, because Start calls requestIfNeeded after registering
        /// the session listeners.
        /// </summary>
        private bool started;

        private InterruptableCommand load;
        /// <summary>
        /// Set on the first request and never cleared, so later connects fetch again without a new
        /// request.
        /// </summary>
        private bool requested;
        private string taldenoCountryCode;

        void Start()
        {
            started = true;

            var sessionProvider = Finder.FindOrThrow<SessionProvider>();
            sessionProvider.AddListener<SessionProvider.Disconnected>(clear);
            sessionProvider.AddListener<SessionProvider.Connected>(requestIfNeeded);

            requestIfNeeded();
        }

        private bool loading { get { return load != null && !load.Completed; } }
        protected override void request()
        {
            requested = true;
            requestIfNeeded();
        }

        private void requestIfNeeded()
        {
            if (!Initialized && !loading && started && requested)
            {
                // Wrapped so its progress can be polled through loading, which stops overlapping
                // fetches.
                load = getTALDENOCountryCode().WithInterrupt();
                load.Execute();
            }
        }

        private void clear()
        {
            // Only the code is dropped; status keeps the last fetch's result.
            taldenoCountryCode = null;
        }

        private IEnumerator getTALDENOCountryCode()
        {
            taldenoCountryCode = null;
            status = ErrorInfo.NONE;

            var getTALDENOCountry = new GetTALDENOCountryCode(Prefs.LocationURL);
            
            // Forwards each step of the inner command, so this enumerator drives it to completion.
            foreach (var step in getTALDENOCountry)
            {
                yield return step;
            }

            status = getTALDENOCountry.Status();
            // On failure the code stays null, and status holds the error.
            if (getTALDENOCountry.Success)
            {
                taldenoCountryCode = getTALDENOCountry.CountryCode;
            }
        }
    }
}
