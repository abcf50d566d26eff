/*
 * Fills the agreement text's single format argument with the localized names of the listed
 * documents, joined by commas.
 */
using System.Linq;
using cardinal.login.messages.incoming;
using cardinal.ui;
using UnityEngine;

namespace cardinal.src.login.legaldocs
{
    [RequireComponent(typeof(FormattedTextLocalizer))]
    class DocCheckboxAgreeText : Subscriber<LegalDocsData>
    {
        FormattedTextLocalizer textLocalizer;

        void Awake()
        {
            textLocalizer = GetComponent<FormattedTextLocalizer>();
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            // A document of type X is named by the localization key legalDocs.X.name; an empty
            // list yields an empty argument.
            textLocalizer.Arguments =
                new[]
                {
                    string.Join(", ",
                    model.List.Select(doc => L.LT(string.Format("legalDocs.{0}.name", doc.docType))).ToArray())
                };
        }
    }
}
