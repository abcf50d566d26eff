/*
 * Password input field; Revalidate re-checks the model only when one is bound and the field is not
 * selected.
 */
using cardinal.src.ui.inputField;

namespace cardinal.src.account.creation
{
    public class ACPasswordField : InputValidator<ACPassword> {
        public void Revalidate() {
            if(null != model && !selected) {
                model.Revalidate();
            }
        }
    }
}
