/*
 * Drives the account-linking dialog from its entry form to the legal document step. Proceeding
 * waits for the bound data, then requests the legal documents for the chosen country and language
 * if those changed. It shows a spinner until RequiredLegalDocs arrives, then swaps the form for
 * the docs panel and starts one LinkToBeamSignLegalDocs command. Signing copies the LegalDocQueue
 * contents into PresignedLegalDocs, closes the dialog with return value 1 and records an analytics
 * event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.session;
using cardinal.src.login.anonymous.commands;
using cardinal.login.messages.incoming;
using cardinal.src.login.legaldocs;
using cardinal.src.login.messages.outgoing;
using cardinal.login.authentication;
using cardinal.src.analytics;
using cardinal.src.foyer;

namespace cardinal.src.login.anonymous
{
    [RequireComponent(typeof(FlatDialog))]
    [RequireComponent(typeof(CloseWithReturn))]
    class LinkToBeamController : Subscriber
    {
        [SerializeField]
        GameObject legalDocsPrefab = null;
        [SerializeField]
        GameObject spinner = null;

        SessionProvider session;
        /// <summary>
        /// False while a requested set of documents has not arrived yet. requestDocsIfNeeded clears
        /// it and handle sets it.
        /// </summary>
        bool docsReceived = false;

        [SerializeField]
        RectTransform createAccountForm = null;
        [SerializeField]
        RectTransform createAccountDocs = null;
        [SerializeField]
        private AnalyticsCustomEventBehaviour analytics = null;

        LinkToBeamSignLegalDocs signLegalDocs;

        IEnumerable<RequiredLegalDocument> requiredLegalDocs;
        
        /// <summary>
        /// Country and language of the last request, compared on each proceed so the same documents
        /// are not requested again.
        /// </summary>
        string prevCountry;
        string prevLanguage;
        
        protected override void start()
        {
            base.start();

            session = SessionProvider.Find();
            session.AddListener<RequiredLegalDocs>(handle);
        }

        public void Event_FormProceed()
        {            
            StartCoroutine(showLegalDocs());
        }

        IEnumerator showLegalDocs()
        {
            while (Data == null) yield return null;
            requestDocsIfNeeded(this.data);

            if (!docsReceived)
            {
                // A new request means the running signing command holds outdated documents, so it
                // is terminated here and rebuilt after the new ones arrive.
                if(signLegalDocs != null)
                {
                    signLegalDocs.Terminate();
                    signLegalDocs = null;
                }

                spinner.SetActive(true);
                while (!docsReceived) yield return null;
                spinner.SetActive(false);
            }

            createAccountForm.gameObject.SetActive(false);
            createAccountDocs.gameObject.SetActive(true);

            // The command is reused when country and language are unchanged. Going back to the
            // form and proceeding again with the same choices keeps the running command. Switching
            // to another country sends a new request and recreates the command.
            if(signLegalDocs == null)
            {
                signLegalDocs = new LinkToBeamSignLegalDocs(session, OverridableDeviceID.DeviceUniqueIdentifier, 
                    GameObjectUtil.GetComponentOrThrow<SubscriptionProvider>(legalDocsPrefab), createAccountDocs, requiredLegalDocs);
                CommandUtil.Execute(signLegalDocs);
            }
        }

        public void Event_SignLegalDocs()
        {
            var presigned = Data.GetOne<PresignedLegalDocs>();
            // Documents are copied only once signing has started and the data holds a
            // PresignedLegalDocs component; the dialog closes either way.
            if(signLegalDocs != null && presigned != null)
            {
                presigned.AddRange(Finder.FindOrThrow<LegalDocQueue>());
            }
            GetComponent<CloseWithReturn>().Close(1);

            if (this.analytics != null)
            {
                this.analytics.AnalyticsCustomEvent("Registration_Create_New");
            }
        }

        public void ResetLegalDocsForm()
        {
            if(signLegalDocs != null)
            {
                signLegalDocs.ResetForm();
            }
        }

        void handle(RequiredLegalDocs msg)
        {
            docsReceived = true;
            requiredLegalDocs = msg.LegalDocs;
        }

        void requestDocsIfNeeded(DataComposition data)
        {
            var country = data.GetOne<cardinal.src.account.creation.ACCountry>().GetValue();
            var language = data.GetOne<cardinal.src.account.creation.ACLanguage>().GetValue();
            if (prevCountry != country || prevLanguage != language)
            {
                prevCountry = country;
                prevLanguage = language;
                docsReceived = false;
                session.Write(new GetAllLegalDocs(country, language));
            }
        }

        void OnDisconnect(SessionProvider.Disconnected msg)
        {
            Cleanup();
        }

        void Cleanup()
        {
            session.RemoveListener<RequiredLegalDocs>(handle);
        }
    }
}
