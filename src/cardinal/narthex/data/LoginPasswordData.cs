/*
 * Form string for a login password that is valid whenever it is non-empty and that reports a
 * 64-character limit.
 */
using cardinal.src.account.creation;
using solnerex.core.data.composition;

namespace cardinal.narthex.data
{
    public class LoginPasswordData : FormString, IValidatedData
    {
        public LoginPasswordData(string value = "") : base(value) { }

        public bool Valid
        {
            get { return !string.IsNullOrEmpty(GetValue()); }
        }

        public int CharacterLimit
        {
            get { return 64; }
        }
    }
}
