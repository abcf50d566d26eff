/*
 * Username input field that applies the model's character limit each time its model changes.
 */
using cardinal.narthex.data;
using cardinal.src.ui.inputField;

namespace cardinal.narthex.render
{
    public class LoginUsernameInput : FormInputField<LoginUsernameData>
    {
        protected override void modelChanged()
        {
            base.modelChanged();
            input.characterLimit = model.CharacterLimit;
        }
    }
}
