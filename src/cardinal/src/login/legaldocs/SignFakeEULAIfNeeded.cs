/*
 * Asks the server for the required legal documents and, when a locally stored signature is out of
 * date, shows a legal docs panel and records acceptance in preferences. The command waits until
 * either the document list or a disconnect arrives, then removes both listeners. A document is
 * kept only when its type has a preference and the stored id differs from the received one.
 * Declining the panel sets the status to the rejection error, and accepting stores each document's
 * id.
 */
using System.Collections.Generic;
using cardinal.login.messages.incoming;
using cardinal.preferences;
using cardinal.src.commerce;
using cardinal.src.dialogs;
using cardinal.src.localization;
using cardinal.src.login.messages.outgoing;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.session;
using solnerex.core.settings;
using UnityEngine;

namespace cardinal.src.login.legaldocs
{
    public class SignFakeEULAIfNeeded : Command, IFailable, System.Collections.IEnumerator
    {
        readonly string deviceID;
        readonly RectTransform panelRoot;

        bool waiting;
        /// <summary>
        /// Stays NONE when nothing needs signing, when the connection drops before the list
        /// arrives, and when the shown documents are accepted.
        /// </summary>
        ErrorInfo status = ErrorInfo.NONE;
        readonly List<RequiredLegalDocument> docs = new List<RequiredLegalDocument>();

        public SignFakeEULAIfNeeded(string deviceID, RectTransform panelRoot)
        {
            this.deviceID = deviceID;
            this.panelRoot = panelRoot;
        }

        public ErrorInfo Status() { return status; }

        protected override System.Collections.IEnumerator execute()
        {
            var session = Finder.FindOrThrow<SessionProvider>();
            session.AddListener<RequiredLegalDocs>(handle);
            session.AddListener<SessionProvider.Disconnected>(handle);
            waiting = true;

            session.Write(
                new GetAllLegalDocs(Finder.FindOrThrow<CountryCodeProvider>().CountryCode, Finder.FindOrThrow<LocaleProvider>().Locale)
                );

            while(waiting)
            {
                yield return null;
            }

            session.RemoveListener<RequiredLegalDocs>(handle);
            session.RemoveListener<SessionProvider.Disconnected>(handle);

            if(docs.Count > 0)
            {
                var result = new DialogReturnData();
                var data = new DataComposition(new LegalDocsData(docs), result);
                var panelXML = Finder.FindOrThrow<CommonDialogs>().GetDialog("LegalDocs");
                // Waits for the panel to finish. The pressed button is then read from the
                // DialogReturnData shared with the panel through the data composition.
                yield return new ShowPanel(panelRoot, panelXML, data);

                if(result.ClickedButtonIndex != (int)DialogReturnType.POSITIVE)
                {
                    status = ErrorInfo.USER_REJECTED_DOC_ERROR;
                }
                else
                {
                    foreach(var doc in docs)
                    {
                        getSetting(doc).Set(doc.id);
                    }
                }
            }
        }

        void handle(RequiredLegalDocs msg)
        {
            waiting = false;
            foreach(var doc in msg.LegalDocs)
            {
                var setting = getSetting(doc);
                // A stored EULA id of 3 and a received id of 4 queue the document, and accepting
                // stores 4, so the same list later queues nothing. Types without a preference give
                // null and are skipped.
                if(setting != null && setting.Get() != doc.id)
                {
                    docs.Add(doc);
                }
            }
        }

        IWritableSetting<int> getSetting(RequiredLegalDocument doc)
        {
            switch(doc.docType)
            {
                case RequiredLegalDocument.EULA: return Prefs.FakeEULASigned.Get();
                case RequiredLegalDocument.BETA: return Prefs.FakeBETASigned.Get();
            }

            return null;
        }

        void handle(SessionProvider.Disconnected msg)
        {
            waiting = false;
        }

        bool IFailable.Completed { get { return Completed; } }
    }
}
