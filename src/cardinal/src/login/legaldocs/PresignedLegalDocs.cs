/*
 * Collects legal documents that were agreed to before signing could happen, and later signs them
 * all in one call through the LegalDocQueue. Add and AddRange append without checking for
 * duplicates.
 */
using System.Collections.Generic;
using cardinal.login.messages.incoming;
using cardinal.src.login;
using solnerex.core;
using solnerex.core.data.composition;

namespace cardinal.src.login.legaldocs
{
    public class PresignedLegalDocs : DataComponent, IEnumerable<RequiredLegalDocument>
    {
        readonly List<RequiredLegalDocument> docs = new List<RequiredLegalDocument>();

        public int Count { get { return docs.Count; } }

        public void Add(RequiredLegalDocument doc)
        {
            docs.Add(doc);
        }

        public void AddRange(IEnumerable<RequiredLegalDocument> docs)
        {
            this.docs.AddRange(docs);
        }

        /// <summary>
        /// Returns the list's struct enumerator so foreach over this type avoids an allocation; the
        /// interface versions box it.
        /// </summary>
        public List<RequiredLegalDocument>.Enumerator GetEnumerator()
        {
            return docs.GetEnumerator();
        }

        IEnumerator<RequiredLegalDocument> IEnumerable<RequiredLegalDocument>.GetEnumerator()
        {
            return GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        //returns true if there are docs to sign
        public bool SignAll(string deviceID)
        {
            bool signed = false;
            var q = Finder.FindOrThrow<LegalDocQueue>();
            foreach (var doc in docs)
            {
                q.Sign(doc, deviceID);
                signed = true;
            }
            // The list is cleared after signing. With two documents, the first call signs both and
            // returns true, and a second call returns false.
            docs.Clear();
            return signed;
        }
    }
}
