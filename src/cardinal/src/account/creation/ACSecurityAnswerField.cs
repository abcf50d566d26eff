/*
 * Input field bound to an ACSecurityAnswer model.
 */
using cardinal.src.ui.inputField;

namespace cardinal.src.account.creation
{
    public class ACSecurityAnswerField : InputValidator<ACSecurityAnswer> {}
}
