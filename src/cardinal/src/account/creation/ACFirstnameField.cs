using cardinal.src.ui.inputField;

namespace cardinal.src.account.creation
{
    /// <summary>
    /// Input field bound to an ACFirstname model.
    /// </summary>
    public class ACFirstnameField : InputValidator<ACFirstname> {}
}
