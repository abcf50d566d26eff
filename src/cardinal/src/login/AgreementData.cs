/*
 * Carries the agreement text and a localized checkbox label to the dialog, and exposes the confirm
 * button's enabled flag by writing straight through to the shared button model.
 */
using solnerex.core.data.composition;

namespace cardinal.src.login
{
    public class AgreementData : DataComponent
    {
        public AgreementData(string doctype, string body, SimpleDialogButtonModel button)
        {
            this.TextBody = body;
            // A doctype of eula looks up legalDocs.eula.checkbox.
            this.CheckboxLabel = L.LT(string.Format("legalDocs.{0}.checkbox", doctype));
            this.button = button;
        }

        public readonly string TextBody;
        public readonly string CheckboxLabel;

        readonly SimpleDialogButtonModel button;

        public bool ButtonEnabled
        {
            get
            {
                return button.Enabled;
            }
            set
            {
                button.Enabled = value;
            }
        }
    }
}
