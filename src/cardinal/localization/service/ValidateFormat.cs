/*
 * Checks the keys of every localization entry in each release and reports keys that contain a
 * lowercase letter or any whitespace character. Each key is scanned once with two flags, and both
 * errors can be logged for the same key. Errors go to the Unity log and, when the session is
 * initialized, to the server as a client error message.
 */
using System.Collections.Generic;
using solnerex.core.data.providers;
using solnerex.core.localization.service;
using solnerex.core.networking.wargServer.messages.outgoing;
using solnerex.core.session;
using UnityEngine;

namespace cardinal.localization.service
{
    public class ValidateFormat : ILocalizationProcessor
    {
        private readonly SessionProvider session;

        public ValidateFormat(SessionProvider session)
        {
            this.session = session;
        }

        void ILocalizationProcessor.Process(IDictionary<string, LocalizationRelease> map)
        {
            foreach (var entry in map)
            {
                foreach (var loc in entry.Value.LocalizationList)
                {
                    bool isLowercase = true;
                    bool isTrimmed = true;

                    // Each flag flips at most once, on the first lowercase or whitespace
                    // character. The scan stops once both have flipped, since nothing more can
                    // change. Whitespace anywhere counts, not only at the ends, so "a b" clears
                    // both flags.
                    foreach (var c in loc.Key)
                    {
                        if (isLowercase && char.IsLower(c))
                        {
                            isLowercase = false;
                            if (!isTrimmed)
                            {
                                break;
                            }
                        }
                        if (isTrimmed && char.IsWhiteSpace(c))
                        {
                            isTrimmed = false;
                            if (!isLowercase)
                            {
                                break;
                            }
                        }
                    }

                    if (!isLowercase)
                    {
                        logError(loc.Key, "Not lowercase.");
                    }

                    if (!isTrimmed)
                    {
                        logError(loc.Key, "Not trimmed.");
                    }
                }
            }

        }

        private void logError(string key, string problem)
        {
            // The server write is skipped until the session is initialized, but the local error
            // line is written in every case.
            if (session.Initialized)
            {
                session.Write(new LogClientError("Invalid Loc Key", problem, new Dictionary<string, string> { { "Key", key } }, false));
            }
            Debug.LogError(string.Format("Invalid Loc Key: {0} - {1}", problem, key));
        }
    }
}
