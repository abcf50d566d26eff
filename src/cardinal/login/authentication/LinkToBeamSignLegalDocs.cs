/*
 * Runs the legal document signing step of account linking and ends the session if that step fails.
 * LinkToBeamSignLegalDocs builds a LegalDocsData from the required documents and drives an
 * InjectedMultiSignLegalDocs. The inner command waits for the LegalDocQueue to initialize, places
 * the signing panel prefab under the given root, then waits while that panel exists. On failure
 * the outer command logs out, shows an error chosen by the failure code, and then exits the
 * application. Terminate and ResetForm on the outer command forward to the inner one once it has
 * been created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.session;
using cardinal.login.messages.incoming;
using cardinal.src.login;
using cardinal.src.login.legaldocs;
using cardinal.src.ui.commands;
using cardinal.src.dialogs;

namespace cardinal.login.authentication
{
    class InjectedMultiSignLegalDocs : Command, IFailable, IEnumerator
    {
        ErrorInfo status;

        readonly LegalDocQueue documents;
        readonly RectTransform panelRoot;
        readonly SubscriptionProvider prefab;
        readonly DataComposition data;
        readonly string deviceID;

        /// <summary>
        /// Seconds of game time to wait for the LegalDocQueue to initialize before failing with the
        /// timeout error.
        /// </summary>
        const float TIMEOUT_DURATION = 5f;

        bool agreedToDocs;
        SubscriptionProvider instance;

        public InjectedMultiSignLegalDocs(string deviceID, RectTransform panelRoot, SubscriptionProvider prefab, DataComposition data)
        {
            this.deviceID = deviceID;
            this.panelRoot = panelRoot;
            this.prefab = prefab;
            this.data = data;

            documents = Finder.FindOrThrow<LegalDocQueue>();
        }

        public bool Success { get { return status.Succeeded; } }
        public ErrorInfo Status() { return status; }

        protected override IEnumerator execute()
        {
            float startTime = Time.time;
            // Polls once per frame. If Time.time is 10 at the start, the loop gives up once
            // Time.time reaches 15.
            while (!documents.Initialized && Time.time < startTime + TIMEOUT_DURATION)
            {
                yield return null;
            }

            if (!documents.Initialized)
            {
                status = ErrorInfo.LEGAL_DOCS_TIMEOUT_ERROR;
                yield break;
            }

            instance = GameObjectUtil.Instantiate(prefab, panelRoot);
            // The panel instance reads its checkbox and selection state from this shared data
            // composition, which ResetForm later clears.
            instance.Data = data;

            // Ends once the panel instance is gone, for example after Terminate destroys it,
            // because Unity's null check is true for destroyed objects.
            while (!agreedToDocs && instance != null)
            {
                yield return null;
            }
        }

        void Event_AgreeClicked()
        {
        }

        public void Terminate()
        {
            if (instance != null)
            {
                UnityEngine.Object.Destroy(instance.gameObject);
                instance = null;
            }
        }

        public void ResetForm()
        {
            data.GetOne<LegalDocsData>().Reset();
        }

        bool IFailable.Completed { get { return Completed; } }
    }

    public class LinkToBeamSignLegalDocs : Command
    {
        readonly SessionProvider sessionProvider;
        readonly string deviceID;
        readonly SubscriptionProvider injectedLegalDocs;
        readonly RectTransform panelRoot;
        readonly IEnumerable<RequiredLegalDocument> docs;

        InjectedMultiSignLegalDocs legalDocs;

        public LinkToBeamSignLegalDocs(SessionProvider session, string deviceID,
            SubscriptionProvider injectedLegalDocs, RectTransform panelRoot, IEnumerable<RequiredLegalDocument> docs)
        {
            sessionProvider = session;
            this.deviceID = deviceID;
            this.injectedLegalDocs = injectedLegalDocs;
            this.panelRoot = panelRoot;
            this.docs = docs;
        }

        public bool Succeeded { get; private set; }

        protected override IEnumerator execute()
        {
            legalDocs = new InjectedMultiSignLegalDocs(deviceID, panelRoot, injectedLegalDocs, new DataComposition(new LegalDocsData(docs)));
            // Yields a frame for each element the inner command produces when enumerated, so its
            // result is read only after that enumeration ends.
            foreach (var step in legalDocs)
            {
                yield return null;
            }

            Succeeded = legalDocs.Success;
            if (!Succeeded)
            {
                string error;
                // Statuses are compared by code, so any status with the rejection code shows the
                // rejection text. Every other failure, including the timeout, shows the connection
                // error.
                if (legalDocs.Status().Code == ErrorInfo.USER_REJECTED_DOC_ERROR.Code)
                {
                    error = "legalDocs.userRejectedDocError";
                }
                else
                {
                    error = "login.connectionError";
                }

                sessionProvider.Logout();
                CommandUtil.Execute(new ShowError("legalDocs.error.title", error, legalDocs.Status())
                    .Then(new ExitApplication(true)));
            }
        }

        public void Terminate()
        {
            if (legalDocs != null)
            {
                legalDocs.Terminate();
            }
        }

        public void ResetForm()
        {
            if(legalDocs != null)
            {
                legalDocs.ResetForm();
            }
        }
    }
}
