/*
 * Input field for the email confirmation, with a Revalidate hook that skips the check while the
 * user is still editing.
 */
using cardinal.src.ui.inputField;

namespace cardinal.src.account.creation {
    public class ACConfirmEmailField : InputValidator<ACConfirmEmail> {
        public void Revalidate() {
            // Skipped while the field is selected, so a half-typed confirmation is not flagged
            // mid-edit.
            if(null != model && !selected) {
                model.Revalidate();
            }
        }
    }
}
