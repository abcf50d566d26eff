/*
 * Shows each unsigned legal document in turn and signs it for the device when the user confirms.
 * It first waits behind a spinner, for up to five seconds, for the document queue to initialize,
 * then loops until the queue reports no unsigned document. A timeout or any rejection sets status
 * to an error code and ends the command, which leaves later documents unsigned.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.login.messages.incoming;
using cardinal.src.dialogs;
using cardinal.src.login;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.wargServer;
using solnerex.core.wargServer.authentication;
using solnerex.core.wargServer.connectors;
using UnityEngine;

namespace cardinal.login.authentication
{
    class SignLegalDocsForWarg : Command, IFailable
    {
        public ErrorInfo Status() { return status; }
        private ErrorInfo status;

        private readonly LegalDocQueue documents;
        private readonly string deviceID;
        /// <summary>
        /// Seconds, compared against Time.time. The wait loop polls once per frame until the queue
        /// initializes or this much time passes.
        /// </summary>
        private const float TIMEOUT_DURATION = 5f;

        public SignLegalDocsForWarg(LegalDocQueue documents, string deviceID)
        {
            this.documents = documents;
            this.deviceID = deviceID;
        }

        public bool Success { get { return status.Succeeded; } }

        protected override System.Collections.IEnumerator execute()
        {
            var spinner = new ShowSpinner(0f);
            CommandUtil.Execute(spinner);

            var startTime = Time.time;
            while (!documents.Initialized && Time.time < startTime + TIMEOUT_DURATION)
            {
                yield return null;
            }

            // The spinner is closed before the timeout check so that it is dismissed on both
            // paths.
            yield return spinner.CloseAndWait();

            if (!documents.Initialized)
            {
                Debug.LogError("Timed out before Legal Docs became available. This is a server error.");
                status = (ErrorInfo)3600001;
                yield break;
            }

            while (documents.HasUnsignedDoc)
            {
                var document = documents.GetNextDoc();
                // Documents typed "BETA" use the beta dialog without the consent flag. Every other
                // type uses the license dialog as a consent.
                var agreement = document.docType == "BETA"
                    ? DocumentDialogs.Get().BetaAgreementDialog
                    : DocumentDialogs.Get().LicenseAgreementDialog;
                var isConsent = document.docType != "BETA";
                var signing = new ShowLicenseAgreementDialog(agreement, document.docType, document.url, isConsent);

                Debug.Log("Presenting " + document.fullName);
                // Yields the dialog's own steps so it runs inside this coroutine. Confirmed is
                // read only after those steps finish.
                foreach (var step in signing)
                {
                    yield return step;
                }
                Debug.Log("Presented " + document.fullName);

                if (signing.Confirmed)
                {
                    documents.Sign(document, deviceID);
                    Debug.Log("Signed " + document.fullName);
                }
                else
                {
                    Debug.Log(string.Format("Rejected required document {0}", document.fullName));
                    status = (ErrorInfo)3600002;
                    yield break;
                }
            }
        }

        bool IFailable.Completed { get { return Completed; } }
    }
}
