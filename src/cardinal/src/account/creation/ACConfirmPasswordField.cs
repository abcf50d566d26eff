/*
 * Input field for the password confirmation; Revalidate asks the model to re-check only while it
 * exists and is not selected.
 */
using cardinal.src.ui.inputField;

namespace cardinal.src.account.creation
{
    public class ACConfirmPasswordField : InputValidator<ACConfirmPassword> {
        public void Revalidate() {
            if(null != model && !selected) {
                model.Revalidate();
            }
        }
    }
}
