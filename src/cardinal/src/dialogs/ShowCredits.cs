/*
 * Command that fetches credits text from a URL with cache-busting headers behind a spinner, and on
 * success shows the common Credits dialog with the response. On failure it shows an error whose
 * code encodes the HTTP status when one was received, or a fixed no-response code otherwise.
 */
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.networking.commands;

using System.Collections;
using System.Collections.Generic;

namespace cardinal.src.dialogs
{
    public class ShowCredits : Command
    {
        private const int ERROR_STATUS_PREFIX = 3900000;
        private const int ERROR_NO_RESPONSE = 3800010;
        private readonly string url;

        public ShowCredits(string url)
        {
            this.url = url;
        }

        protected override IEnumerator execute()
        {
            // These headers ask caches and proxies not to serve a stored copy, so current credits
            // are fetched each time.
            Dictionary<string, string> noCacheHeaders = new Dictionary<string, string>
                {
                    {"Cache-Control", "no-cache, no-store, must-revalidate"},
                    {"Pragma", "no-cache"},
                    {"Expires", "0"}
                };
            HttpGetRequest request = new HttpGetRequest(L.LT(url), noCacheHeaders);
            yield return request.WithSpinner().Execute();
            if (request.Status().Succeeded)
            {
                yield return new ShowDialog(Finder.FindOrThrow<CommonDialogs>().Credits, new DataComposition(new DialogMessageData((LocalizedString)request.Response, true))).Execute();
            }
            else
            {
                ErrorInfo error = request.Status();
                string message;
                if (request.StatusCode.HasValue)
                {
                    message = "url.credits.error.message";
                    // An HTTP 404, for example, gives the error code 3900404.
                    error.Code = ERROR_STATUS_PREFIX + request.StatusCode.Value;
                }
                else
                {
                    message = "url.credits.error.message.connection";
                    // No status code means no response was received, so the connection wording is
                    // used.
                    error.Code = ERROR_NO_RESPONSE;
                }
                yield return new ShowError("url.credits.error.title", message, error).Execute();
            }
        }
    }
}
