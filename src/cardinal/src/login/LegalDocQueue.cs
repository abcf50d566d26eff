/*
 * Tracks the legal documents the server says are still to be accepted, and records the IDs signed
 * since the last list arrived. Start finds the SessionProvider and subscribes to it. A
 * RequiredLegalDocs message replaces the pending list, marks the queue initialized and clears the
 * signed IDs. A disconnect empties the pending list and marks the queue uninitialized.
 * HasUnsignedDoc and GetNextDoc throw until a list has arrived. Sign sends an acceptance message
 * and moves the document from pending to signed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using cardinal.login.messages.incoming;
using cardinal.login.messages.outgoing;
using solnerex.core;
using solnerex.core.session;
using UnityEngine;

namespace cardinal.src.login
{
    public class LegalDocQueue : MonoBehaviour, IEnumerable<RequiredLegalDocument>
    {
        private SessionProvider sessionProvider;

        /// <summary>
        ///    Indicates whether the list has been obtained from the server, or is still empty due to server delay.
        /// </summary>
        public bool Initialized { get; private set; }

        public ReadOnlyCollection<String> SignedDocs
        {
            get
            {
                // Wraps the live list rather than copying it, so later Sign calls or new lists
                // show through an earlier result.
                return new ReadOnlyCollection<string>(signedDocs);
            }
        }

        public bool HasUnsignedDoc
        {
            get
            {
                assertInitialized();
                return docs.Count > 0;
            }
        }

        public RequiredLegalDocument GetNextDoc()
        {
            assertInitialized();
            if (docs.Count < 1)
            {
                throw new InvalidOperationException("No unsigned docs!");
            }

            // The head of the queue, in the order the server sent the documents.
            return docs[0];
        }

        readonly List<RequiredLegalDocument> docs = new List<RequiredLegalDocument>();
        private List<String> signedDocs = new List<String>();

        /// <summary>
        ///    Sends an acceptance packet to the server for this specific document.
        /// </summary>
        public void Sign(RequiredLegalDocument document, string deviceID)
        {
            var result = new AcceptHydraLegalDoc(document.id, deviceID);
            sessionProvider.Write(result);

            // Drops the first matching entry, or nothing if the document is absent. Its ID is
            // recorded as signed either way.
            docs.Remove(document);
            // Concatenating with an empty string turns the int ID into text, for example 42
            // becomes "42".
            signedDocs.Add(string.Empty + document.id);
        }

		protected void Start ()
        {
            Finder.FindOrThrow(out sessionProvider);
            sessionProvider.AddListener<SessionProvider.Disconnected>(handle);
	        sessionProvider.AddListener<RequiredLegalDocs>(handle);
        }

        protected void OnDestroy()
        {
            sessionProvider.RemoveListener<SessionProvider.Disconnected>(handle);
            sessionProvider.RemoveListener<RequiredLegalDocs>(handle);
        }
        
        void handle(RequiredLegalDocs evt)
        {
            docs.Clear();

	        if (evt.LegalDocs != null)
	            docs.AddRange(evt.LegalDocs);

	        Initialized = true;
            // Signed IDs are reset only when a fresh list arrives.
            signedDocs.Clear();
        }

        void handle(SessionProvider.Disconnected evt)
        {
            docs.Clear();
            // signedDocs is left as it is until the next list arrives.
            Initialized = false;
        }

        void assertInitialized()
        {
            if (!Initialized)
            {
                throw new InvalidOperationException("LegalDocQueue not Initialized.");
            }
        }

        /// <summary>
        /// Enumerates the pending documents. Calling Sign while iterating changes the list, and a
        /// List enumerator then throws on its next step.
        /// </summary>
        public IEnumerator<RequiredLegalDocument> GetEnumerator()
        {
            return docs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return docs.GetEnumerator();
        }
    }
}
