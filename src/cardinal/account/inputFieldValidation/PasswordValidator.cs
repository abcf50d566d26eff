/*
 * Filters password typing: a keystroke is kept only if it passes Utf16BmpValidator.IsValidChar and
 * PasswordRegex's allowed-character set.
 */
using cardinal.account.regex;
using solnerex.core.ui.ugui.inputfield;
using UnityEngine.UI;

namespace cardinal.account.inputFieldValidation
{
    public class PasswordValidator : InputFieldValidator
    {
        protected override bool isValidChar(char c)
        {
            return Utf16BmpValidator.IsValidChar(c) && PasswordRegex.IsValidChar(c);
        }
    }
}
